/*
 * CustomerPaymentRTO: holds Id, ReceiptNum, PayValue as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class CustomerPaymentRTO
{
    public int Id { get; set; }
    public long? ReceiptNum { get; set; }
    public decimal PayValue { get; set; }
}
