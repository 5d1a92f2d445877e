/*
 * One invoice covered by a customer payment: its number, the sale date and the amount paid on it.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class CustomerPaymentDetailRpt
{
    public long? Invoice { get; set; }
    public DateTime SalesDate { get; set; }
    public decimal ValuePayment { get; set; }
}
