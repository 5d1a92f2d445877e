/*
 * SalePriceDto: holds TenantId, Installment, Level, MoneyId, ProductId, QuantityPrice, ValuePrice as
 * the backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

public class SalePriceDto : ISalePrice
{
    public int TenantId { get; set; }
    public int Installment { get; set; }
    public int Level { get; set; }
    public int MoneyId { get; set; }
    public int ProductId { get; set; }
    public decimal QuantityPrice { get; set; }
    public decimal ValuePrice { get; set; }
}
