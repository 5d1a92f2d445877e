using Freedom.UICore.Builder;
using Freedom.UICore.Interface;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Implement
{
    /// <summary>
    /// Shows modals in MainView's PopupContentControl, which lies above the other regions, so
    /// that they stay in the main window where the focus service finds their controls.
    /// </summary>
    public class ModalNavigationService : NavigationService, IModalNavigationService
    {
        private const string PopupContentControlName = "PopupContentControl";

        public ModalNavigationService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        IModalNavigationService IModalNavigationService.HavingParameter(Action<NavigationParameterBuilder> parameter)
        {
            HavingParameter(parameter);
            return this;
        }

        public void NavigateModal<TView>()
        {
            SetContentControl((ContentControl)UIChildFinder.FindChild(Application.Current.MainWindow, PopupContentControlName, typeof(ContentControl)));
            Navigate<TView>();
        }

        public void CloseModal()
        {
            if (_contentControl != null)
            {
                _contentControl.Content = null;
            }
        }
    }
}
