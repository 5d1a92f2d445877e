/*
 * IProduct: holds TenantId, Code, Name, MoneyId, ShopId as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IProduct
{
    int TenantId { get; set; }
    string Code { get; set; }
    string Name { get; set; }
    int MoneyId { get; set; }
    int ShopId { get; set; }
}
