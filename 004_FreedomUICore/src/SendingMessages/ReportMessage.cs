using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Freedom.UICore.SendingMessages;

/// <summary>
/// Carries a report to the view that previews it.
/// </summary>
public class ReportMessage<T> : ValueChangedMessage<T>
{
    public ReportMessage(T value) : base(value)
    {
    }
}
