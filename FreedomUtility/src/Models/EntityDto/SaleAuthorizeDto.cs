/*
 * SaleAuthorizeDto: holds AuthorizedStaffId, AuthorizingOfficerId, TenantId, SaleId, Id as the backend
 * sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class SaleAuthorizeDto
{
    public int AuthorizedStaffId { get; set; }
    public int AuthorizingOfficerId { get; set; }
    public int TenantId { get; set; }
    public int SaleId { get; set; }
    public int Id { get; set; }
}
