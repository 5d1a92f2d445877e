/*
 * Gives the status bar service one callback per field, so other code can set the user, company,
 * shop, till, employee and currency text either one at a time or all at once. Every callback turns
 * null into an empty string and writes into the same StatusBarItem created in the constructor.
 */
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;

namespace Freedom.UICore.ViewModels.MainViews
{
	public class StatusBarViewModel : BaseViewModel
	{
        private StatusBarItem _statusBarItem;

        public StatusBarItem StatusBarItem
        {
            get { return _statusBarItem; }
            set { SetProperty(ref _statusBarItem, value); }
        }

        public StatusBarViewModel()
        {
            StatusBarItem = new StatusBarItem();

            // Assigning with = replaces any callback set earlier, so the service updates whichever
            // instance was constructed last.
            _statusBarService.DisplayUserName = x =>
            {
                StatusBarItem.UserEmail = x ?? "";
            };

            _statusBarService.DisplayCompanyName = x =>
            {
                StatusBarItem.CompanyName = x ?? "";
            };
            _statusBarService.DisplayShopName = x =>
            {
                StatusBarItem.ShopName = x ?? "";
            };
            _statusBarService.DisplayBoxName = x =>
            {
                StatusBarItem.BoxName = x ?? "";
            };
            _statusBarService.DisplayEmployee = x =>
            {
                StatusBarItem.EmployeeName = x ?? "";
            };
            _statusBarService.DisplayMoney = x =>
            {
                StatusBarItem.MoneyName = x ?? "";
            };
            // Copies each field of the passed item instead of keeping the item itself. The bound
            // instance therefore never changes, and later edits to the passed item do not show.
            _statusBarService.DisplayAll = item =>
            {
                StatusBarItem.UserEmail = item.UserEmail ?? "";
                StatusBarItem.CompanyName = item.CompanyName ?? "";
                StatusBarItem.ShopName = item.ShopName ?? "";
                StatusBarItem.BoxName = item.BoxName ?? "";
                StatusBarItem.EmployeeName = item.EmployeeName ?? "";
                StatusBarItem.MoneyName = item.MoneyName ?? "";
            };
        }
	}
}
