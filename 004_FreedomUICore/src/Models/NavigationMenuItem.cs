using Freedom.UICore.Enums;

namespace Freedom.UICore.Models;

/// <summary>
/// An entry of the navigation menu: its name, icon, the view it opens and its sidebar group.
/// </summary>
public class NavigationMenuItem
{
    public NavigationMenuItem(string name, string glyph, Type pageType, SidebarTypeEnum groupType)
    {
        Name = name;
        Glyph = glyph;
        PageType = pageType;
        GroupType = groupType.ToString();
    }

    public string Name { get; }

    public string Glyph { get; }

    public Type PageType { get; }

    public string GroupType { get; }
}
