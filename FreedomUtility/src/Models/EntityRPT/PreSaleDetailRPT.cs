/*
 * One line of a printed pre-sale: code, description, quantity, gross unit price and discount.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class PreSaleDetailRPT
{
    public string Code { get; set; }
    public string Description { get; set; }
    public decimal Quantity { get; set; }
    public decimal GrossPrice { get; set; }
    public decimal Discount { get; set; }
}
