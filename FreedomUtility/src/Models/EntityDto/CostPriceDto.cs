/*
 * CostPriceDto: holds TenantId, CostValue, Id, MoneyId, ProductId as the backend sends or receives it
 * in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

public class CostPriceDto : ICostPrice
{
    public int TenantId { get; set; }
    public decimal CostValue { get; set; }
    public int Id { get; set; }
    public int MoneyId { get; set; }
    public int ProductId { get; set; }
}
