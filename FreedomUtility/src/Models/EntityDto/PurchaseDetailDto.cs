/*
 * PurchaseDetailDto: one line of a posted purchase: product, quantity, cost price, tax rate and the
 * tax per unit (the purchase report reads TaxValue per unit).
 */
namespace Freedom.Utility.Models.EntityDto;

public class PurchaseDetailDto
{
    public int PurchaseId { get; set; }
    public int ProductId { get; set; }
    public decimal Quantity { get; set; }
    public decimal Price { get; set; }
    public decimal TaxRate { get; set; }
    public decimal TaxValue { get; set; }
}
