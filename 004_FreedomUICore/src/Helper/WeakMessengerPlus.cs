using CommunityToolkit.Mvvm.Messaging;

namespace Freedom.UICore.Helper;

/// <summary>
/// Registration that may be repeated: screens register the same recipient and token each time
/// they open a lookup, and the messenger refuses a second registration.
/// </summary>
public static class WeakMessengerPlus
{
    public static void RegisterPlus<TMessage, TToken>(IMessenger messenger, object recipient, TToken token, MessageHandler<object, TMessage> handler)
        where TMessage : class
        where TToken : IEquatable<TToken>
    {
        // The earlier registration is replaced, so the latest handler is the one that runs.
        if (messenger.IsRegistered<TMessage, TToken>(recipient, token))
        {
            messenger.Unregister<TMessage, TToken>(recipient, token);
        }

        messenger.Register(recipient, token, handler);
    }
}
