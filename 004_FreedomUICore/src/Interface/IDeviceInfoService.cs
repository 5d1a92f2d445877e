namespace Freedom.UICore.Interface;

public interface IDeviceInfoService
{
    /// <summary>
    /// The machine's hardware UUID, which identifies the device to the backend.
    /// </summary>
    string GetUUID();
}
