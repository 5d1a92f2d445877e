/*
 * A withholding voucher as stored: code, description, taxpayer status and tax type, for a tenant.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IWithholdingVoucher
{
    int Id { get; set; }
    int TenantId { get; set; }
    string Code { get; set; }
    string Description { get; set; }
    int TaxPayerStatusId { get; set; }
    string TaxType { get; set; }
}
