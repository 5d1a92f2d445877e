using Freedom.Frontend.Models.Bindable;

namespace Freedom.UICore.Models;

/// <summary>
/// A tag format of the price tag carousel: its title, icon and how it prints a list of tags.
/// </summary>
public class PriceTagFormatItem(string title, string glyph, Action<List<PriceTagBind>> print)
{
    public string Title { get; } = title;

    public string Glyph { get; } = glyph;

    public Action<List<PriceTagBind>> Print { get; } = print;
}
