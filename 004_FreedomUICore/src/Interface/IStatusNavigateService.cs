namespace Freedom.UICore.Interface;

/// <summary>
/// Navigation of the status bar.
/// </summary>
public interface IStatusNavigateService : INavigationService
{
}
