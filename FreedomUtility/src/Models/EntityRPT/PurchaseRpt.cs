/*
 * PurchaseRpt: holds PurchaseWithHoldingTaxes, Id, TenantId, PurchaseDate, InvoiceNum,
 * OperationTypeId, ProviderId, MoneyId and more as the backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.EntityDto;

namespace Freedom.Utility.Models.EntityRPT;

/// <summary>
/// Combines the purchase header, its lookup names such as ProviderName and ShopName, the
/// withholding tax records and the line details into one object.
/// </summary>
public class PurchaseRpt
{
    /// <summary>
    /// This list has no initializer, so it is null until set; check for null before enumerating it.
    /// </summary>
    public List<PurchaseWithHoldingTaxDto> PurchaseWithHoldingTaxes { get; set; }
    public int Id { get; set; }
    public int TenantId { get; set; }
    public DateTime PurchaseDate { get; set; }
    public long InvoiceNum { get; set; }
    public int OperationTypeId { get; set; }
    public int ProviderId { get; set; }
    public int MoneyId { get; set; }
    public Guid UserId { get; set; }
    public int ShopId { get; set; }
    public int BoxId { get; set; }
    public int CarrierId { get; set; }
    /// <summary>
    /// ImportExpence and ItsImport are kept exactly as given, and nothing in this type ties the
    /// expense to the flag.
    /// </summary>
    public decimal ImportExpence { get; set; }
    public bool ItsImport { get; set; }
    public decimal Exchange { get; set; }
    public bool Status { get; set; }
    public string Note { get; set; }
    public string Timbrado { get; set; }
    public string ProviderRuc { get; set; }
    public string ProviderName { get; set; }
    public string MoneyName { get; set; }
    public string ShopName { get; set; }
    public string BoxName { get; set; }
    public string OperationTypeName { get; set; }
    public string CarrierName { get; set; }
    public string MoneyISO4217 { get; set; }
    public string WithholdingConditionSET { get; set; }
    public decimal Total { get; set; }
    public decimal TotalTax { get; set; }
    /// <summary>
    /// Like PurchaseWithHoldingTaxes, PurchaseDetails is null by default rather than an empty list.
    /// </summary>
    public List<PurchaseDetailRpt> PurchaseDetails { get; set; }
}
