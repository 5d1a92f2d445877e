/*
 * The rules of the shop: whether equal sale items are grouped into one line, the operation type of
 * a purchase on credit and the product the quick-sale key sells.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ShopRuleRTO
{
    public bool IsGroupSaleItems { get; set; }
    public int OperTypeCreditPurchase { get; set; }
    public int ProductQuickId { get; set; }
}
