namespace Freedom.UICore.Interface;

/// <summary>
/// Navigation of the sidebar.
/// </summary>
public interface ISidebarNavigationService : INavigationService
{
}
