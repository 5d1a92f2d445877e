/*
 * The sale settings for a currency: the default customer with its account and credit limit, the
 * cash and credit sale operation types and the number of item rows an invoice form holds.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class SaleSettingRTO
{
    public int CustomerId { get; set; }
    public int CustomerAccountId { get; set; }
    public string CustomerName { get; set; }
    public string CustomerRuc { get; set; }
    public string CustomerAddress { get; set; }
    public string CustomerPhone { get; set; }
    public string AccountName { get; set; }
    public int AccountNum { get; set; }
    public decimal CreditLimit { get; set; }
    public int PersonId { get; set; }
    public int OperTypeIdCashSale { get; set; }
    public string OperTypeCashSaleName { get; set; }
    public int OperTypeIdCreditSale { get; set; }
    public int MaxItemInSale { get; set; }
}
