/*
 * ZoneRTO: holds Id, Name, TenantId as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ZoneRTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public int TenantId { get; set; }
}
