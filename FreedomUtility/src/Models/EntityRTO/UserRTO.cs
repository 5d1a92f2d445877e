/*
 * The user logged in, with the tenant (company) the user belongs to.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class UserRTO
{
    public Guid Id { get; set; }
    public string FullName { get; set; }
    public int TenantId { get; set; }
}
