/*
 * SaleCashFinish: the cash-finish screen's model, passed between the sale screens and SaleFinishView:
 * the totals, the cash given and the change, and the shop, box, user and customer texts the receipt
 * shows.
 */
namespace Freedom.Frontend.Models.AllPurpose;

public class SaleCashFinish
{
    public string BoxName { get; set; }
    public decimal CashAmount { get; set; }
    public string CashChange { get; set; }
    public string CompanyName { get; set; }
    public string CustomerName { get; set; }
    public string MoneyName { get; set; }
    public string MoneySymbol { get; set; }
    public string Remark { get; set; }
    public string ShopAddress { get; set; }
    public string ShopName { get; set; }
    public string ShopPhone { get; set; }
    public decimal TotalDiscount { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalNet { get; set; }
    public decimal TotalTaxed { get; set; }
    public string UserName { get; set; }
}
