/*
 * ISubGroup: holds Id, TenantId, Name, GroupId as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ISubGroup
{
    int Id { get; set; }
    int TenantId { get; set; }
    string Name { get; set; }
    int GroupId { get; set; }
}
