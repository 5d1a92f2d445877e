/*
 * ICostPrice: holds TenantId, MoneyId, CostValue as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ICostPrice
{
    int TenantId { get; set; }
    int MoneyId { get; set; }
    decimal CostValue { get; set; }
}
