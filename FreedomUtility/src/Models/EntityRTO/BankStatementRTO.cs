/*
 * One movement of a bank statement: posting and payment dates, document number, operation type,
 * concept, debit, credit and the account balance after it.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class BankStatementRTO
{
    public DateTime PostedDate { get; set; }
    public DateTime PaymentDate { get; set; }
    public long DockNumber { get; set; }
    public string OpType { get; set; }
    public string Concept { get; set; }
    public decimal Debit { get; set; }
    public decimal Credit { get; set; }
    public decimal Balance { get; set; }
}
