/*
 * Broadcasts the page title on WeakReferenceMessenger.Default as a PageTitelSendMessage; whatever
 * registered for that message updates, and with no recipient nothing happens.
 */
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;

namespace Freedom.UICore.Implement
{
    public class TopBarService : ITopBarService
    {
        public void SetPageTitle(PageTitle pageTitle)
        {
            WeakReferenceMessenger.Default.Send(new PageTitelSendMessage(pageTitle));
        }
    }
}
