/*
 * SaleDetailDto: holds CostPrice, Discount, DiscountRate, GrossPrice, NetPrice, ProductId, Quantity,
 * SaleId and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class SaleDetailDto
{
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
