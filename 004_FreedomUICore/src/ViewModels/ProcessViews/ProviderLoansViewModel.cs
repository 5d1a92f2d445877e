/*
 * View model for the page that receives loans from a supplier. It sets a page title and icon, and
 * each time the page is navigated to, it shows that title in the shared top bar after the base
 * handling.
 */
using Freedom.Frontend.FontIcons;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Models;
using Freedom.Utility.Langs;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    public class ProviderLoansViewModel : BaseViewModel
    {
        public ProviderLoansViewModel()
        {
            PageTitle = new PageTitle(Lang.ReceiveLoansFromSupplier, MaterialDesignIcons.CalendarStar);
        }
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
        }
    }
}
