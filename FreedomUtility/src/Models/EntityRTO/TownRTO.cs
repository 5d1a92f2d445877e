/*
 * TownRTO: holds Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class TownRTO
{
    public int Id { get; set; }
}
