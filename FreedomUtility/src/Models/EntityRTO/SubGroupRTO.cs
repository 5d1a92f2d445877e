/*
 * SubGroupRTO: holds Id, TenantId, Name, GroupId, GroupName as the backend sends or receives it in
 * JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class SubGroupRTO
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public string Name { get; set; }
    public int GroupId { get; set; }
    public string GroupName { get; set; }
}
