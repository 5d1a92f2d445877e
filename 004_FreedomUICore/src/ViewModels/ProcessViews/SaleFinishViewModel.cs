/*
 * Runs the screen that finalizes a cash sale. On navigation it copies an incoming SaleCashFinish
 * into the bindable model and focuses the amount field. F12 or the finalize command converts the
 * bindable back and sends it through the messenger on the caller's token, then navigates back.
 * Alt+Left returns without sending anything. NavParameter, which is assigned during navigation,
 * supplies that token.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Core.Selector;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.ViewModels.ReportViews;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    public class SaleFinishViewModel : BaseViewModel
    {
        private SaleCashFinishBind _saleCashFinishBind;
        public SaleFinishViewModel()
        {
            PageTitle = new PageTitle(Utility.Langs.Lang.FinalizeCashSale, Frontend.FontIcons.MaterialDesignIcons.CartArrowUp);
            SaleCashFinishBind = new SaleCashFinishBind();
            FinalizeCommand = new RelayCommand(FinalizeSale);
            // The handler is subscribed under this view's type, the same type that
            // OnNavigateToAsync later passes to SetViewType.
            _keysService.Subscribe<SaleFinishViewModel>(keypress: Keyservice_keypress);

        }

        private void Keyservice_keypress(Keys keys)
        {
            switch (keys)
            {
                case Keys.F12:
                    FinalizeSale();
                    break;
                case Keys.Alt_LeftArrow:
                    GoBack();
                    break;
            }
        }

        public System.Windows.Input.ICommand FinalizeCommand { get; private set; }
        public SaleCashFinishBind SaleCashFinishBind
        {
            get => _saleCashFinishBind;
            set => SetProperty(ref _saleCashFinishBind, value);
        }

        private void FinalizeSale()
        {
            // The mapping is a delegate invoked on the current bindable, so any edits made on
            // screen are captured here.
            var saleFinish = ExpressionSale.ToSaleCashFinish.Invoke(SaleCashFinishBind);
            var saleFinishList = new List<SaleCashFinish>();
            // The message type carries a list, so the single result is wrapped as a one-element
            // list.
            saleFinishList.Add(saleFinish);
            // Sending happens before navigating back, so a receiver registered on this token gets
            // the result first.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<SaleCashFinish>(saleFinishList), NavParameter.SendMessageToken);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
            if (parameter is NavigationParameter navigationParameter)
            {
                NavParameter = navigationParameter;
                // Other payloads leave the bindable with its earlier values, from construction or
                // a previous visit.
                if (navigationParameter?.ObjectModel is SaleCashFinish saleCashFinish)
                {
                    SaleCashFinishBind.GetSaleFinish(saleCashFinish);
                }
            }
            _keysService.SetViewType<SaleFinishViewModel>();
            // The name must match the element name of the amount input in the view.
            FocusInitialize("txtAmount");
        }
    }
}
