using Freedom.UICore.Builder;

namespace Freedom.UICore.Interface;

/// <summary>
/// Shows a view as a modal over the main view, inside the main window.
/// </summary>
public interface IModalNavigationService
{
    IModalNavigationService HavingParameter(Action<NavigationParameterBuilder> parameter);

    void NavigateModal<TView>();

    void CloseModal();
}
