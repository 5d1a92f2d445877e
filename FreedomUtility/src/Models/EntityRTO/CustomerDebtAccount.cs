/*
 * One customer account with its currency and the invoices still pending on it.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class CustomerDebtAccount
{
    public int AccountNum { get; set; }
    public string MoneyName { get; set; }
    public int DecimalPlaces { get; set; }
    public List<PendingInvoice> PendingInvoices { get; set; } = [];
}
