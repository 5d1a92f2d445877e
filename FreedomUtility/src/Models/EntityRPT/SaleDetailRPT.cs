/*
 * One line of a printed sale: product code and description, quantity, gross and net unit price,
 * discount, the tax rate in percent (0, 5 or 10) and the tax per unit.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class SaleDetailRPT
{
    public string Code { get; set; }
    public string Description { get; set; }
    public decimal Quantity { get; set; }
    public decimal NetPrice { get; set; }
    public decimal GrossPrice { get; set; }
    public decimal Discount { get; set; }
    public int TaxRate { get; set; }
    public decimal TaxValue { get; set; }
}
