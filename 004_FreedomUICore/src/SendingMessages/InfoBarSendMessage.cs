using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Freedom.UICore.SendingMessages;

/// <summary>
/// Carries a choice made in an info bar back to its screen.
/// </summary>
public class InfoBarSendMessage : ValueChangedMessage<object?>
{
    public InfoBarSendMessage(object? value) : base(value)
    {
    }
}
