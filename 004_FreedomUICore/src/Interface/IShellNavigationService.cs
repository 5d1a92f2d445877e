namespace Freedom.UICore.Interface;

/// <summary>
/// Navigation of the window's content area (login, main view, web host).
/// </summary>
public interface IShellNavigationService : INavigationService
{
}
