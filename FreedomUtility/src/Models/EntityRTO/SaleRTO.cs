/*
 * SaleRTO: holds CustomerName, MoneyId, MoneyName, CustomerRuc, TotalInvoice, BoxId,
 * CustomerAccountName, CustomerId and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class SaleRTO
{
    /// <summary>
    /// None of the string members has an initializer, so each starts as null.
    /// </summary>
    public string CustomerName { get; set; }
    public int MoneyId { get; set; }
    public string MoneyName { get; set; }
    public string CustomerRuc { get; set; }
    public decimal TotalInvoice { get; set; }
    public int BoxId { get; set; }
    public string CustomerAccountName { get; set; }
    public int CustomerId { get; set; }
    /// <summary>
    /// The id fields are plain ints, so each reads as zero until it is set.
    /// </summary>
    public int CustomerAccountId { get; set; }
    public int PersonId { get; set; }
    public int OperationTypeId { get; set; }
    public string OperationTypeName { get; set; }
    public string MoneySymbol { get; set; }
    /// <summary>
    /// Exchange also starts at zero, so a rate that was never set reads as zero.
    /// </summary>
    public decimal Exchange { get; set; }
    public int DecimalPlaces { get; set; }
    public int ShopId { get; set; }
    public string MoneyReference1 { get; set; }
    public string MoneyReference2 { get; set; }
    public string MoneyReference3 { get; set; }
    public int Id { get; set; }
    public Guid SerialId { get; set; }
    public decimal TotalNet { get; set; }
    /// <summary>
    /// Invoice is nullable, so a sale with no invoice number holds null, which stays distinct from
    /// an invoice numbered zero.
    /// </summary>
    public long? Invoice { get; set; }
}
