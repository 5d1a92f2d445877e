namespace Freedom.UICore;

/// <summary>
/// Holds the application's service provider; it must be set before the first view or view model
/// is created.
/// </summary>
public static class AppEssential
{
    public static IServiceProvider ServiceProvider { get; set; }
}
