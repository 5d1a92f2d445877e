using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Freedom.UICore.SendingMessages;

/// <summary>
/// Carries the items a screen chose back to the screen that asked for them.
/// </summary>
public class VMSendMessage<T> : ValueChangedMessage<List<T>?>
{
    public VMSendMessage(List<T>? value) : base(value)
    {
    }
}
