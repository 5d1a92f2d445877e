/*
 * The company the session works for.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class CompanyRTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string PhoneNumber { get; set; }
}
