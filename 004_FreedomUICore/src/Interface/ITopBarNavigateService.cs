namespace Freedom.UICore.Interface;

/// <summary>
/// Navigation of the top bar.
/// </summary>
public interface ITopBarNavigateService : INavigationService
{
}
