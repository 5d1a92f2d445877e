/*
 * A record that belongs to a tenant (company).
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ITenentx
{
    int TenantId { get; set; }
}
