/*
 * PurchaseRTO: holds InvoiceNum, Id, RetentionExport, Total, TotalTax, TotalRetention as the backend
 * sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class PurchaseRTO
{
    public long InvoiceNum { get; set; }
    public int Id { get; set; }
    public bool RetentionExport { get; set; }
    public decimal Total { get; set; }
    public decimal TotalTax { get; set; }
    public decimal TotalRetention { get; set; }
}
