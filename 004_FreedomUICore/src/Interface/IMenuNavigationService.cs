namespace Freedom.UICore.Interface;

/// <summary>
/// Navigation of the navigation menu.
/// </summary>
public interface IMenuNavigationService : INavigationService
{
}
