/*
 * IState: holds Id, TenantId, Name, CountryId as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IState
{
    int Id { get; set; }
    int TenantId { get; set; }
    string Name { get; set; }
    int CountryId { get; set; }
}
