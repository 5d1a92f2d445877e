/*
 * SalePriceRTO: holds TenantId, MoneyId, Level, ProductId, QuantityPrice, ValuePrice, Installment,
 * MoneyName and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class SalePriceRTO
{
    public int TenantId { get; set; }
    public int MoneyId { get; set; }
    public int Level { get; set; }
    public int ProductId { get; set; }
    public decimal QuantityPrice { get; set; }
    public decimal ValuePrice { get; set; }
    public int Installment { get; set; }
    public string MoneyName { get; set; }
    public string MoneySymbol { get; set; }
}
