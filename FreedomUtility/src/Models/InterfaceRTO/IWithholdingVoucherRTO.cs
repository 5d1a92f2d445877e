/*
 * A withholding voucher as the backend returns it.
 */
namespace Freedom.Utility.Models.InterfaceRTO;

public interface IWithholdingVoucherRTO
{
    int Id { get; set; }
    int TenantId { get; set; }
    string Code { get; set; }
    string Description { get; set; }
    int TaxPayerStatusId { get; set; }
    string TaxType { get; set; }
}
