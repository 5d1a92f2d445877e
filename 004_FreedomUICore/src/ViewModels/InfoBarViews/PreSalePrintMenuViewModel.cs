/*
 * Offers a print choice for a pre-sale and reports it to a listener on
 * NavParameter.SendMessageToken. The payload is an InfoBarSendMessage carrying a one-item
 * Tuple<string> with the print type, or null on cancel. The constructor subscribes the keyboard
 * handler with the keys service. OnNavigateToAsync stores the parameter and registers this view
 * type with the keys service, and the token read by every send comes from that parameter.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using System;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.InfoBarViews
{
    public class PreSalePrintMenuViewModel : BaseViewModel
    {
        #region ========== CONSTRUCTOR ==========
        public PreSalePrintMenuViewModel()
        {
            PrintCommand = new RelayCommand(Print);
            CancelCommand = new RelayCommand(Cancel);
            _keysService.Subscribe<PreSalePrintMenuViewModel>(Keyservice_keypress);
        }
        #endregion

        #region ========== PROPERTIES ==========
        /// <summary>
        /// Default print type, used by Print unless F8 changes it.
        /// </summary>
        private string _printType = "InternalControl";
        public string PrintType
        {
            get => _printType;
            set => SetProperty(ref _printType, value);
        }

        public ICommand PrintCommand { get; private set; }
        public ICommand CancelCommand { get; private set; }
        #endregion

        #region ========== COMMANDS ==========
        /// <summary>
        /// F8 switches to "InternalControl" and sends it at once. Writing the field directly skips
        /// SetProperty, so bindings on PrintType get no change notice. Esc cancels, and other keys
        /// are ignored.
        /// </summary>
        private void Keyservice_keypress(Keys keys)
        {
            switch (keys)
            {
                case Keys.F8:
                    _printType = "InternalControl";
                    var typeToPrint = new Tuple<string>(_printType);
                    WeakReferenceMessenger.Default.Send(new InfoBarSendMessage(typeToPrint), NavParameter.SendMessageToken);
                    break;
                case Keys.Esc:
                    Cancel();
                    break;
            }
        }
        /// <summary>
        /// A null payload tells the listener that printing was cancelled.
        /// </summary>
        private void Cancel()
        {
            WeakReferenceMessenger.Default.Send(new InfoBarSendMessage(null), NavParameter.SendMessageToken);
        }
        /// <summary>
        /// Sends whatever print type is held in the field at the moment of the call.
        /// </summary>
        private void Print()
        {
            var typeToPrint = new Tuple<string>(_printType);
            WeakReferenceMessenger.Default.Send(new InfoBarSendMessage(typeToPrint), NavParameter.SendMessageToken);
        }
        #endregion

        #region ========== OVERRIDES ==========
        /// <summary>
        /// The inner pattern match repeats the outer type test and binds the parameter for storage.
        /// SetViewType runs on every navigation, even when no parameter is stored.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            if (parameter is NavigationParameter)
            {
                if (parameter is NavigationParameter navparam)
                {
                    NavParameter = navparam;
                }
            }
            _keysService.SetViewType<PreSalePrintMenuViewModel>();
        }
        #endregion
    }
}
