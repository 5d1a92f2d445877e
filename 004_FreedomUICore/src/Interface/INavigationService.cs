using Freedom.UICore.Builder;
using System.Windows.Controls;

namespace Freedom.UICore.Interface;

/// <summary>
/// Shows views in one region (a ContentControl). Views are created once per type and reused until
/// ResetViews; each arrival calls the view model's OnNavigateToAsync.
/// </summary>
public interface INavigationService
{
    INavigationService SetContentControl(ContentControl contentControl);

    /// <summary>
    /// Builds the parameter that the next navigation hands to the view model.
    /// </summary>
    INavigationService HavingParameter(Action<NavigationParameterBuilder> parameter);

    void Navigate<TView>();

    void Navigate(Type? view, object? parameter = null);

    void ResetViews();
}
