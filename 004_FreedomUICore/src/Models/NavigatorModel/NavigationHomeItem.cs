namespace Freedom.UICore.Models.NavigatorModel;

/// <summary>
/// A tile of the home page: its title, icon, the view it opens and a short description.
/// </summary>
public class NavigationHomeItem
{
    public NavigationHomeItem(string title, string glyph, Type viewType, string description)
    {
        Title = title;
        Glyph = glyph;
        ViewType = viewType;
        Description = description;
    }

    public string Title { get; }

    public string Glyph { get; }

    public Type ViewType { get; }

    public string Description { get; }
}
