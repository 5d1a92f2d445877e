/*
 * One pending invoice: its number and dates, instalments and days late, the operation type
 * initials, whether it is a "sale" or a "presale", and its total, payments, interest on arrears and balance.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class PendingInvoice
{
    public int Id { get; set; }
    public long? Invoice { get; set; }
    public DateTime ReleaseDate { get; set; }
    public DateTime ExpireDate { get; set; }
    public int NumberFees { get; set; }
    public int DaysLate { get; set; }
    public string OperationTypeInitials { get; set; }
    public string TransactionType { get; set; }
    public decimal TotalNet { get; set; }
    public decimal PartialPayment { get; set; }
    public decimal InterestOnArrears { get; set; }
    public decimal Balance { get; set; }
}
