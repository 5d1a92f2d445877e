namespace Freedom.UICore.Models;

/// <summary>
/// An entry of the sidebar: its icon, its title and the key of the group it selects.
/// </summary>
public class SidebarItem
{
    public SidebarItem(string glyph, string title, string groupSelect)
    {
        Glyph = glyph;
        Title = title;
        GroupSelect = groupSelect;
    }

    public string Glyph { get; }

    public string Title { get; }

    public string GroupSelect { get; }
}
