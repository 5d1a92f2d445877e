/*
 * Wraps WPF MessageBox.Show, which blocks until the user closes the box. A missing caption becomes
 * an empty title. Only ShowConfirmation returns the answer: OK, or Cancel, which is also what
 * closing the box with its close button gives. The other methods show one OK button with a fixed
 * icon.
 */
using Freedom.UICore.Interface;
using System.Windows;

namespace Freedom.UICore.Implement
{
    public class MessageService : IMessageService
    {
        public MessageBoxResult ShowConfirmation(string message, string? caption = null, MessageBoxImage icon = MessageBoxImage.Question)
        {
            return MessageBox.Show(message, caption ?? string.Empty, MessageBoxButton.OKCancel, icon);
        }

        public void ShowError(string message, string? caption = null)
        {
            MessageBox.Show(message, caption ?? string.Empty, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        public void ShowExclamation(string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Exclamation);
        }

        public void ShowInformation(string message)
        {
            MessageBox.Show(message, string.Empty, MessageBoxButton.OK, MessageBoxImage.Information);
        }
    }
}
