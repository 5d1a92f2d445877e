/*
 * One customer payment as its receipt prints it: receipt number, customer and account, amount,
 * currency, concept, date, shop and box, and the invoices the payment covers.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class CustomerPaymentRpt
{
    public long? ReceiptNum { get; set; }
    public int CustomerId { get; set; }
    public string CustomerName { get; set; }
    public int CustomerAccountId { get; set; }
    public string AccountName { get; set; }
    public string CustomerRuc { get; set; }
    public int? DecimalPlaces { get; set; }
    public decimal PayValue { get; set; }
    public string MoneyName { get; set; }
    public string MoneySymbol { get; set; }
    public string Concept { get; set; }
    public DateTime DatePayment { get; set; }
    public string ShopName { get; set; }
    public string BoxName { get; set; }
    public List<CustomerPaymentDetailRpt> CustomerPaymentDetails { get; set; } = [];
}
