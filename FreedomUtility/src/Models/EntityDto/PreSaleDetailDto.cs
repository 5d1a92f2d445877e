/*
 * PreSaleDetailDto: one line of a posted pre-sale: product, quantity, cost, gross and net unit
 * price, discount per unit and its rate, and the VAT rate and value of the line.
 */
namespace Freedom.Utility.Models.EntityDto;

public class PreSaleDetailDto
{
    public int ProductId { get; set; }
    public decimal Quantity { get; set; }
    public decimal CostPrice { get; set; }
    public decimal GrossPrice { get; set; }
    public decimal Discount { get; set; }
    public decimal DiscountRate { get; set; }
    public decimal NetPrice { get; set; }
    public decimal TaxRate { get; set; }
    public decimal TaxValue { get; set; }
}
