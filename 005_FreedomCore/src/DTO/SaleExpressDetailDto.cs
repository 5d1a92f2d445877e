/*
 * SaleExpressDetailDto: holds Code, Description, CostPrice, Discount, DiscountRate, GrossPrice,
 * NetPrice, ProductId and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Core.DTO;

public class SaleExpressDetailDto
{
    public string Code { get; set; }
    public string Description { get; set; }
    public decimal CostPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal DiscountRate { get; set; }
    public decimal GrossPrice { get; set; }
    public decimal NetPrice { get; set; }
    public int ProductId { get; set; }
    public decimal Quantity { get; set; }
    public int SaleId { get; set; }
    public int SaleDetailId { get; set; }
    public decimal TaxRate { get; set; }
    public decimal TaxValue { get; set; }
}
