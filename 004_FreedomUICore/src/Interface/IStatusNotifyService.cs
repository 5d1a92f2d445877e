namespace Freedom.UICore.Interface;

/// <summary>
/// Tells the user how an operation went.
/// </summary>
public interface IStatusNotifyService
{
    void ShowError(string message);

    void ShowWarning(string message);

    void ShowSuccess(string message);

    void ShowInformation(string message);
}
