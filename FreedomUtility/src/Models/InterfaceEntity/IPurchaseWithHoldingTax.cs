/*
 * IPurchaseWithHoldingTax: holds TenantId, PurchaseId, TipoComprobanteId, RetentionTotalGeneral as the
 * members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IPurchaseWithHoldingTax
{
    int TenantId { get; set; }
    int PurchaseId { get; set; }
    int TipoComprobanteId { get; set; }
    decimal RetentionTotalGeneral { get; set; }
}
