/*
 * View model for the provider credit note page; it sets a title and icon and pushes them to the
 * top bar each time the page is navigated to.
 */
using Freedom.Frontend.FontIcons;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.Utility.Langs;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    public class PurchaseReturnViewModel : BaseViewModel
    {
        public PurchaseReturnViewModel()
        {
            PageTitle = new PageTitle(Lang.ProviderCreditNote, MaterialDesignIcons.TruckRemoveOutline);
        }
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
        }
    }
}
