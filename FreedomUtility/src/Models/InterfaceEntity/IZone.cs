/*
 * A zone as stored.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface IZone
{
    int Id { get; set; }
    string Name { get; set; }
}
