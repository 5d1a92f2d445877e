/*
 * A record that belongs to a tenant (company).
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ITenant
{
    int TenantId { get; set; }
}
