namespace Freedom.UICore.Interface;

/// <summary>
/// Navigation inside a region of the current screen, found by its name.
/// </summary>
public interface IComponentNavigationService : INavigationService
{
    /// <summary>
    /// Uses the ContentControl of that name in the main window as the region.
    /// </summary>
    INavigationService SetContentControlName(string contentControlName);
}
