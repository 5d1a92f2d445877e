/*
 * IAlterStock: holds TenantId, ProductId, ShopId, Increase, Decrease, SettingType, UserId as the
 * members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IAlterStock
{
    int TenantId { get; set; }
    int ProductId { get; set; }
    int ShopId { get; set; }
    decimal Increase { get; set; }
    decimal Decrease { get; set; }
    string SettingType { get; set; }
    Guid UserId { get; set; }
}
