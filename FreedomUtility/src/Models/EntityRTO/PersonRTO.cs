/*
 * PersonRTO: holds Id, FullName, Address, CardId, PhoneNumber, BirthDate, TenantId, EnrollmentDate and
 * more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class PersonRTO
{
    public int Id { get; set; }
    public string FullName { get; set; }
    public string Address { get; set; }
    public string CardId { get; set; }
    public string PhoneNumber { get; set; }
    public DateTime BirthDate { get; set; }
    public int TenantId { get; set; }
    public DateTime EnrollmentDate { get; set; }
    public string Email { get; set; }
}
