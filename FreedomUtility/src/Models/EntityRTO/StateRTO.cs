/*
 * StateRTO: holds Id, TenantId, CountryId, Name, CountryName as the backend sends or receives it in
 * JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class StateRTO
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public int CountryId { get; set; }
    public string Name { get; set; }
    public string CountryName { get; set; }
}
