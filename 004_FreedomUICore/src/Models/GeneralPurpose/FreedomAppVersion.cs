namespace Freedom.UICore.Models.GeneralPurpose;

/// <summary>
/// The program version the deployment server publishes.
/// </summary>
public class FreedomAppVersion
{
    public Version Version { get; set; }
}
