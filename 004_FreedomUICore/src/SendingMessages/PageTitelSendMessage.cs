using CommunityToolkit.Mvvm.Messaging.Messages;
using Freedom.UICore.Models;

namespace Freedom.UICore.SendingMessages;

/// <summary>
/// Tells the top bar which page title to show.
/// </summary>
public class PageTitelSendMessage : ValueChangedMessage<PageTitle>
{
    public PageTitelSendMessage(PageTitle value) : base(value)
    {
    }
}
