/*
 * Holds a page's title, glyph and visibility, raising change notifications so a bound top bar
 * updates when any of them is set.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Freedom.UICore.Models;

/// <summary>
/// Title and icon glyph of a page, shown by the top bar.
/// </summary>
public class PageTitle : ObservableObject
{
    private string _title;
    private string _glyph;
    private bool _isVisible;

    /// <summary>
    /// Fields are set directly, so construction raises no notifications; isVisible defaults to
    /// true.
    /// </summary>
    public PageTitle(string title, string glyph, bool isVisible = true)
    {
        _title = title;
        _glyph = glyph;
        _isVisible = isVisible;
    }

    public string Title
    {
        get => _title;
        set => SetProperty(ref _title, value);
    }

    public string Glyph
    {
        get => _glyph;
        set => SetProperty(ref _glyph, value);
    }

    public bool IsVisible
    {
        get => _isVisible;
        set => SetProperty(ref _isVisible, value);
    }
}
