/*
 * PurchaseWithHoldingTaxDto: holds ChangeType, TenantId, ConceptRetentionRenta,
 * ConceptRetentionTaxIva, Condition, DateRetention, Id, IsRetentionIVA and more as the backend sends
 * or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

/// <summary>
/// Implements IPurchaseWithHoldingTax. All amounts and rates are decimal, which keeps base-10
/// values such as 0.1 exact when totals and percentages are added up.
/// </summary>
public class PurchaseWithHoldingTaxDto : IPurchaseWithHoldingTax
{
    public decimal ChangeType { get; set; }
    public int TenantId { get; set; }
    public string ConceptRetentionRenta { get; set; }
    public string ConceptRetentionTaxIva { get; set; }
    public string Condition { get; set; }
    /// <summary>
    /// DateRetention is a non-nullable DateTime, so a record built without it holds
    /// DateTime.MinValue rather than null.
    /// </summary>
    public DateTime DateRetention { get; set; }
    public int Id { get; set; }
    /// <summary>
    /// IsRetentionIVA and IsRetentionRenta are independent flags. Nothing in this type links them
    /// to the matching amount or percent fields, which keep whatever value they are given.
    /// </summary>
    public bool IsRetentionIVA { get; set; }
    public bool IsRetentionRenta { get; set; }
    public string MoneyISO4217 { get; set; }
    public int PurchaseId { get; set; }
    public decimal RetentionCabeza { get; set; }
    public decimal RetentionIva10 { get; set; }
    public decimal RetentionIva5 { get; set; }
    public decimal RetentionPercentIva10 { get; set; }
    public decimal RetentionPercentIva5 { get; set; }
    public decimal RetentionPercentRenta { get; set; }
    public decimal RetentionRenta { get; set; }
    public decimal RetentionTonelada { get; set; }
    public decimal RetentionTotalGeneral { get; set; }
    public decimal TaxIva10 { get; set; }
    public decimal TaxIva5 { get; set; }
    public string TaxPayerStatus { get; set; }
    public decimal TaxTotal { get; set; }
    public int TipoComprobanteId { get; set; }
    public decimal TotalExenta { get; set; }
    public decimal TotalInvoice { get; set; }
    public decimal TotalIva10 { get; set; }
    public decimal TotalIva5 { get; set; }
}
