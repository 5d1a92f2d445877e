/*
 * ISale: holds TenantId, CustomerId, MoneyId, BoxId, ShopId, OperationTypeId, TotalNet, UserId as the
 * members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ISale
{
    int TenantId { get; set; }
    int CustomerId { get; set; }
    int MoneyId { get; set; }
    int BoxId { get; set; }
    int ShopId { get; set; }
    int OperationTypeId { get; set; }
    decimal TotalNet { get; set; }
    Guid UserId { get; set; }
}
