/*
 * PackageDto: holds TenantId, Name, Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class PackageDto
{
    public int TenantId { get; set; }
    public string Name { get; set; }
    public int Id { get; set; }
}
