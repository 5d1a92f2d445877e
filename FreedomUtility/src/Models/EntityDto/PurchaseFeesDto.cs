/*
 * PurchaseFeesDto: one instalment of a purchase on credit, from the schedule of the purchase finish
 * screen: its number, due date and amount, in the purchase's currency.
 */
namespace Freedom.Utility.Models.EntityDto;

public class PurchaseFeesDto
{
    public int PurchaseId { get; set; }
    public int ProviderId { get; set; }
    public int MoneyId { get; set; }
    public decimal Exchange { get; set; }
    public int NumberFees { get; set; }
    public DateTime Expirate { get; set; }
    public decimal Feesvalue { get; set; }
    public bool Status { get; set; }
}
