/*
 * ProviderTypeRTO: holds Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ProviderTypeRTO
{
    public int Id { get; set; }
}
