/*
 * ReasonRTO: holds Id, TenantId, Name as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ReasonRTO
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public string Name { get; set; }
}
