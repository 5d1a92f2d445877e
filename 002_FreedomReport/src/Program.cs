/*
 * Holds process-wide report settings: the report folder under local application data, recomputed
 * on each read, and a service provider that stays null until InitializeServiceProvider is called.
 */
namespace Freedom.Report;

public static class Program
{
    public static string FilePath => Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Freedom", "Reports");

    public static IServiceProvider ServiceProvider { get; private set; }

    public static void InitializeServiceProvider(IServiceProvider service)
    {
        ServiceProvider = service;
    }
}
