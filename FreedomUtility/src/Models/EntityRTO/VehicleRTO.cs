/*
 * VehicleRTO: holds Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class VehicleRTO
{
    public int Id { get; set; }
}
