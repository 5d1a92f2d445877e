/*
 * SubGroupDto: holds Id, TenantId, Name, GroupId, GroupName as the backend sends or receives it in
 * JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class SubGroupDto
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public string Name { get; set; }
    public int GroupId { get; set; }
    public string GroupName { get; set; }
}
