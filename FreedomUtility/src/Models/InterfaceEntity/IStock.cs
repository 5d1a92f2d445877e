/*
 * IStock: holds TenantId, ShopId, StockQuantity as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IStock
{
    int TenantId { get; set; }
    int ShopId { get; set; }
    decimal StockQuantity { get; set; }
}
