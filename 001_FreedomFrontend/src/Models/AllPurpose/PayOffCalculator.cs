/*
 * PayOffCalculator: the credit calculator's input, passed to PayOffCalculatorView: the amount, the
 * down payment and balance, the number of instalments and their term in days, the start date and the
 * texts of the shop, box, user, currency and customer.
 */
namespace Freedom.Frontend.Models.AllPurpose;

public class PayOffCalculator
{
    public decimal AmountDelivery { get; set; }
    public decimal BalanceOwed { get; set; }
    public string BoxName { get; set; }
    public string BusinessName { get; set; }
    public string CompanyName { get; set; }
    public int FeesCount { get; set; }
    public decimal LoanAmount { get; set; }
    public string MoneyName { get; set; }
    public string MoneySymbol { get; set; }
    public int OperationTypeId { get; set; }
    public string ShopAddress { get; set; }
    public string ShopName { get; set; }
    public string ShopPhone { get; set; }
    public DateTime StartDate { get; set; }
    public int TermType { get; set; }
    public string UserName { get; set; }
}
