/*
 * A purchase withholding tax marked as exported, for a tenant.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IWithholdingTaxExported
{
    int Id { get; set; }
    int TenantId { get; set; }
    int PurchaseId { get; set; }
    int PurchaseWithHoldingTaxId { get; set; }
}
