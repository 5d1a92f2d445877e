/*
 * ISalePrice: holds TenantId, MoneyId, ValuePrice as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ISalePrice
{
    int TenantId { get; set; }
    int MoneyId { get; set; }
    decimal ValuePrice { get; set; }
}
