/*
 * Offers a print choice for a sale and reports it to a listener on NavParameter.SendMessageToken.
 * The payload is an InfoBarSendMessage carrying a one-item Tuple<string> with the print type, or
 * null on cancel. The constructor subscribes the keyboard handler with the keys service.
 * OnNavigateToAsync stores the parameter and registers this view type with the keys service.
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
    public class SalePrintMenuViewModel : BaseViewModel
    {
        #region ========== CONSTRUCTOR ==========
        public SalePrintMenuViewModel()
        {
            PrintCommand = new RelayCommand(Print);
            CancelCommand = new RelayCommand(Cancel);
            _keysService.Subscribe<SalePrintMenuViewModel>(Keyservice_keypress);
        }
        #endregion

        #region ========== PROPERTIES ==========
        /// <summary>
        /// Default print type, used by Print until a key changes it.
        /// </summary>
        private string _printType = "Invoice";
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
        /// F8 selects "InternalControl" and F9 selects "Invoice", and each sends its choice
        /// immediately. Both write the field directly, skipping SetProperty, so PrintType bindings
        /// are not notified, though a later Print sends the new value. Esc cancels.
        /// </summary>
        private void Keyservice_keypress(Keys keys)
        {
            switch (keys)
            {
                case Keys.F8:
                    _printType = "InternalControl";
                    WeakReferenceMessenger.Default.Send(new InfoBarSendMessage(new Tuple<string>(_printType)), NavParameter.SendMessageToken);
                    break;
                case Keys.F9: // Printer Invoice
                    _printType = "Invoice";
                    WeakReferenceMessenger.Default.Send(new InfoBarSendMessage(new Tuple<string>(_printType)), NavParameter.SendMessageToken);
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
        /// Sends the print type currently held in the field, "Invoice" unless F8 changed it.
        /// </summary>
        private void Print()
        {
            WeakReferenceMessenger.Default.Send(new InfoBarSendMessage(new Tuple<string>(_printType)), NavParameter.SendMessageToken);
        }
        #endregion

        #region ========== OVERRIDES ==========
        /// <summary>
        /// The inner pattern match repeats the outer type test and binds the parameter for storage.
        /// SetViewType runs on every navigation.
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
            _keysService.SetViewType<SalePrintMenuViewModel>();
        }
        #endregion
    }
}
