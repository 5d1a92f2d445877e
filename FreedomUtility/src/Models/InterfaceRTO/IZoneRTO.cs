/*
 * A zone as the backend returns it.
 */
namespace Freedom.Utility.Models.InterfaceRTO;

public interface IZoneRTO
{
    int Id { get; set; }
    string Name { get; set; }
}
