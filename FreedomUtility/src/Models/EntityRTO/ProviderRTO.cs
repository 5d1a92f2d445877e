/*
 * ProviderRTO: holds Id, Name as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ProviderRTO
{
    public int Id { get; set; }
    public string Name { get; set; }
}
