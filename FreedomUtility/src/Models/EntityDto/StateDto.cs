/*
 * StateDto: holds TenantId, CountryId, Name, CountryName, Id as the backend sends or receives it in
 * JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class StateDto
{
    public int TenantId { get; set; }
    public int CountryId { get; set; }
    public string Name { get; set; }
    public string CountryName { get; set; }
    public int Id { get; set; }
}
