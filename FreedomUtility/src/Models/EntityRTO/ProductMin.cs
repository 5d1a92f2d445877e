/*
 * ProductMin: holds Code, Id, Quantity, MoneyId, StockQuantity, Name, MaxDiscount, CostPrice and more
 * as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ProductMin
{
    public string Code { get; set; }
    public int Id { get; set; }
    public decimal Quantity { get; set; }
    public int MoneyId { get; set; }
    public decimal StockQuantity { get; set; }
    public string Name { get; set; }
    public decimal MaxDiscount { get; set; }
    public decimal CostPrice { get; set; }
    public decimal SalePrice { get; set; }
    public decimal TaxRate { get; set; }
    public string UrlPrimaryImage { get; set; }
}
