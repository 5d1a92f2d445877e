/*
 * IAuthorizingOfficer: holds Id, TenantId, FullName, CardId, Email, BirthDate as the members the
 * validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IAuthorizingOfficer
{
    int Id { get; set; }
    int TenantId { get; set; }
    string FullName { get; set; }
    string CardId { get; set; }
    string Email { get; set; }
    DateTime BirthDate { get; set; }
}
