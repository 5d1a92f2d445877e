/*
 * ProductItem: holds MoneyId, MeasureId, Id, Code, Name, TaxRate, CostPrice, MaxDiscount and more as
 * the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ProductItem
{
    public int MoneyId { get; set; }
    public int MeasureId { get; set; }
    public int Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public decimal TaxRate { get; set; }
    public decimal CostPrice { get; set; }
    public decimal MaxDiscount { get; set; }
    public decimal SalePrice { get; set; }
}
