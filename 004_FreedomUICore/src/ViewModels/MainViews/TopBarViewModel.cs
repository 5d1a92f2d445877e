/*
 * Mirrors page titles sent by other view models: it starts hidden, then copies the title, glyph
 * and visibility from each PageTitelSendMessage into its own PageTitle.
 */
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.BaseClass;
using Freedom.UICore.SendingMessages;

namespace Freedom.UICore.ViewModels.MainViews
{
    public class TopBarViewModel : BaseViewModel
    {
        public TopBarViewModel()
        {
            PageTitle.IsVisible = false;

            // The messenger holds this recipient weakly, so registering does not keep the view
            // model alive.
            WeakReferenceMessenger.Default.Register<PageTitelSendMessage>(this, (r, m) =>
            {
                PageTitle.Title = m.Value.Title;
                PageTitle.Glyph = m.Value.Glyph;
                PageTitle.IsVisible = m.Value.IsVisible;
            });
        }
    }
}
