namespace Freedom.UICore.Interface;

public interface INetworkService
{
    /// <summary>
    /// Whether a network connection is available.
    /// </summary>
    bool CheckIfInternet();
}
