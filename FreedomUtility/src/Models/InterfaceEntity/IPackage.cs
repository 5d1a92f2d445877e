/*
 * IPackage: holds Id, TenantId, Name as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IPackage
{
    int Id { get; set; }
    int TenantId { get; set; }
    string Name { get; set; }
}
