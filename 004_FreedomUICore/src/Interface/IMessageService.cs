using System.Windows;

namespace Freedom.UICore.Interface;

/// <summary>
/// Modal message boxes.
/// </summary>
public interface IMessageService
{
    /// <summary>
    /// Asks with OK and Cancel; the answer is MessageBoxResult.OK or MessageBoxResult.Cancel.
    /// </summary>
    MessageBoxResult ShowConfirmation(string message, string? caption = null, MessageBoxImage icon = MessageBoxImage.Question);

    void ShowError(string message, string? caption = null);

    void ShowExclamation(string message);

    void ShowInformation(string message);
}
