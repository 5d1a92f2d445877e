/*
 * PosDocumentRTO: holds Name, ReceiptLastCreated, Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class PosDocumentRTO
{
    public string Name { get; set; }
    public long ReceiptLastCreated { get; set; }
    public int Id { get; set; }
}
