using CommunityToolkit.Mvvm.Messaging.Messages;

namespace Freedom.UICore.SendingMessages;

/// <summary>
/// Carries the sidebar group the user chose.
/// </summary>
public class SidebarMessage : ValueChangedMessage<string>
{
    public SidebarMessage(string value) : base(value)
    {
    }
}
