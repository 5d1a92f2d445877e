/*
 * GroupDto: holds Name, TenantId, Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class GroupDto
{
    public string Name { get; set; }
    public int TenantId { get; set; }
    public int Id { get; set; }
}
