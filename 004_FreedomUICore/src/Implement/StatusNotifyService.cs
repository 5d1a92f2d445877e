/*
 * Maps four kinds of notice onto IMessageService. Errors get the localized Lang.Error caption, and
 * warnings get the exclamation box. Success and information both show the same information box
 * with an empty caption. Each call blocks until the box is closed.
 */
using Freedom.UICore.Interface;
using Freedom.Utility.Langs;

namespace Freedom.UICore.Implement
{
    /// <summary>
    /// Tells the user through the message boxes, with the icon of the kind of notice.
    /// </summary>
    public class StatusNotifyService : IStatusNotifyService
    {
        private readonly IMessageService _messageService;

        public StatusNotifyService(IMessageService messageService)
        {
            _messageService = messageService;
        }

        public void ShowError(string message)
        {
            _messageService.ShowError(message, Lang.Error);
        }

        public void ShowWarning(string message)
        {
            _messageService.ShowExclamation(message);
        }

        public void ShowSuccess(string message)
        {
            _messageService.ShowInformation(message);
        }

        public void ShowInformation(string message)
        {
            _messageService.ShowInformation(message);
        }
    }
}
