/*
 * AuthorizedStaffDto: holds BirthDate, EnrollmentDate, TenantId, Email, FullName, Address,
 * PhoneNumber, CardId and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class AuthorizedStaffDto
{
    public DateTime BirthDate { get; set; }
    public DateTime EnrollmentDate { get; set; }
    public int TenantId { get; set; }
    public string Email { get; set; }
    public string FullName { get; set; }
    public string Address { get; set; }
    public string PhoneNumber { get; set; }
    public string CardId { get; set; }
    public int Id { get; set; }
}
