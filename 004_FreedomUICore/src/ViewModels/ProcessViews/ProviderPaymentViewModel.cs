/*
 * Drives the provider payment page, where the user picks a provider and the page holds collections
 * of that provider's debts, operation types and employees. The constructor sets the page title, an
 * empty provider and an empty debt collection, and wires the search command. Searching navigates
 * to the provider search view, naming this page as the view to return to and registering a
 * callback. When that callback receives a ProviderBind, it replaces the bound provider. On each
 * arrival, the page title is shown in the top bar.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility.Langs;
using System.Collections.ObjectModel;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews
{
    public class ProviderPaymentViewModel : BaseViewModel
    {
        #region VARIABLES
        private ProviderBind _providerBind;
        private ProviderPaymentBind _providerPaymentBind;
        private ObservableCollection<ProviderDebtDetailBind> _providerDebtCollection;
        private ObservableCollection<OperationTypeBind> _operationTypeCollection;
        private ObservableCollection<EmployeeBind> _employeesCollection;
        #endregion

        #region CONSTRUCTOR
        public ProviderPaymentViewModel()
        {
            PageTitle = new PageTitle(Lang.ProviderPayment, MaterialDesignIcons.CalendarTextOutline);
            ProviderBind = new ProviderBind();
            ProviderDebtCollection = new ObservableCollection<ProviderDebtDetailBind>();

            SearchProviderCommand = new RelayCommand(SearchProvider);
        }
        #endregion

        #region COMMAND
        public ICommand SearchProviderCommand { get; private set; }
        public ICommand CalculateCommand { get; private set; }
        public ICommand SaveCommand { get; private set; }
        #endregion

        #region PROPERTIES
        public ProviderBind ProviderBind
        {
            get { return _providerBind; }
            set { SetProperty(ref _providerBind, value); }
        }
        public ProviderPaymentBind ProviderPaymentBind
        {
            get { return _providerPaymentBind; }
            set { SetProperty(ref _providerPaymentBind, value); }
        }
        public ObservableCollection<ProviderDebtDetailBind> ProviderDebtCollection
        {
            get { return _providerDebtCollection; }
            set { SetProperty(ref _providerDebtCollection, value); }
        }
        public ObservableCollection<OperationTypeBind> OperationTypeCollection
        {
            get { return _operationTypeCollection; }
            set { SetProperty(ref _operationTypeCollection, value); }
        }
        public ObservableCollection<EmployeeBind> EmployeesCollection
        {
            get { return _employeesCollection; }
            set { SetProperty(ref _employeesCollection, value); }
        }
        #endregion

        #region METHODS
        private void SearchProvider()
        {
            // Before navigating, the navigation parameter is configured with ProviderPaymentView
            // as the return target and onProviderCallBack as the callback, so the search view can
            // hand a chosen provider back to this page.
            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(ProviderPaymentView)).SetCallBack(onProviderCallBack)).Navigate<ProviderSearchView>();
        }
        private void onProviderCallBack(object obj)
        {
            // The pattern variable shares the field's name but is a new local. Any value that is
            // not a ProviderBind, null included, leaves the current provider in place. Assigning
            // through the property raises the change notification.
            if (obj is ProviderBind _providerBind)
            {
                ProviderBind = _providerBind;
            }
        }
        #endregion

        #region OVERRIDE
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
        }
        #endregion
    }
}
