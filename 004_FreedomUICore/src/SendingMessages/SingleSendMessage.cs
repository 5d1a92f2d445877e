using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Freedom.UICore.SendingMessages;

/// <summary>
/// Carries a single yes/no answer back to the screen that asked.
/// </summary>
public class SingleSendMessage : ValueChangedMessage<bool>
{
    public SingleSendMessage(bool value) : base(value)
    {
    }
}
