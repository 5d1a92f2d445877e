/*
 * PurchaseDetailRpt: one line of a purchase in the purchase report: its tax rate, unit price, tax per
 * unit and quantity, from which the withholding screen sums the exempt and taxed totals.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class PurchaseDetailRpt
{
    public decimal TaxRate { get; set; }
    public decimal Price { get; set; }
    public decimal TaxValue { get; set; }
    public decimal Quantity { get; set; }
}
