/*
 * One movement of a bank extraction: posting and payment dates, check number, operation type,
 * payee, concept and amount.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class BankExtractionRTO
{
    public DateTime PostedDate { get; set; }
    public DateTime PaymentDate { get; set; }
    public long CheckNumber { get; set; }
    public string OpType { get; set; }
    public string Payee { get; set; }
    public string Concept { get; set; }
    public decimal Amount { get; set; }
}
