/*
 * A list item that the user can tick.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ISelectable
{
    bool IsSelected { get; set; }
}
