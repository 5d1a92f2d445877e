/*
 * One instalment of a sale on credit or a loan: the sale, its invoice and date, the instalment
 * number, expiry and days late, and its amortization, interest, value and the balance after it.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class SaleFeesRTO
{
    public int SaleId { get; set; }
    public long? Invoice { get; set; }
    public DateTime SaleDate { get; set; }
    public DateTime Expirate { get; set; }
    public int NumberFees { get; set; }
    public int DaysLate { get; set; }
    public decimal Amortization { get; set; }
    public decimal LoanInterest { get; set; }
    public decimal Feesvalue { get; set; }
    public decimal BalanceFees { get; set; }
}
