/*
 * Drives a customer-debt report screen. At construction it loads the currency and category lists.
 * The user then gathers customers either by a Ruc value or by the selected categories, and prints
 * a debt report for the chosen customers and currency. The Ruc value comes back from a search view
 * through a weak messenger keyed by a per-instance token. CalculateCommand fills
 * CustomersCollection according to TabPageIndex, and PrintCommand branches on SelectType: it
 * validates the selection, builds an endpoint path from the URL segment fields and the option
 * flags, posts the selected customer ids, has the print service build a document and opens the
 * document view. Each request puts a new timed CancellationTokenSource in the shared
 * _cancelTokenSource field, raises IsBusy while it runs and reports any exception through the
 * status notifier.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Builder;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.ReportViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Windows.Input;
using Freedom.Utility.Models.EntityDto;

namespace Freedom.UICore.ViewModels.ReportViews
{
    public class CustomerDebtsViewModel : BaseViewModel
    {
        /// <summary>
        /// Generated once per instance in the constructor. SearchCustomer uses it both to register
        /// the reply handler and as the message token handed to the search view, so only replies
        /// tagged with this instance's token reach the handler.
        /// </summary>
        private readonly string _customerToken;
        private readonly ICustomerDebtReport _customerDebtReport;
        private readonly ISWFCustomerDebtPrintService _sWFCustomerDebtPrintService;
        private readonly IPrintDialogService _printDialogService;
        private DateTime datefrom;
        private DateTime dateTo;
        private int _tabPageIndex;
        private bool _isInactiveAccount;
        private bool _isProductDetail;
        private bool _isSeparatePages;
        private bool _isDateRange;
        /// <summary>
        /// Starts true, so the late-payment interest segment in the print URLs reads "true" until
        /// the user clears the option.
        /// </summary>
        private bool _isCalculateInterest = true;
        private string? _customerRuc;
        private int _tabOptionIndex;
        private bool _isCheckAllCategories;
        private int _moneySectedId;
        /// <summary>
        /// Holds the report kind that PrintCustomerDebts branches on. The constructor sets
        /// "SalesOnCredit", and any value other than the four handled strings makes a print request
        /// do nothing.
        /// </summary>
        private string _selectType;
        private ObservableCollection<CategoryBind>? _categoriesCollection;
        private ObservableCollection<CustomerBind>? _customersCollection;
        private ObservableCollection<MoneyBind>? _moneyCollection;
        /// <summary>
        /// These strings are the literal path segments joined into the endpoint paths below, so
        /// changing one changes the route that is requested.
        /// </summary>
        private readonly string _customerdebt = "customerdebt";
        private readonly string _categories = "categories";
        private readonly string _taxpayerid = "taxpayerid";
        private readonly string _customers = "customers";
        private readonly string _pendinginvoices = "pendinginvoices";
        private readonly string _money = "money";
        private readonly string _summary = "summary";
        private readonly string _presales = "presales";
        private readonly string _pending = "pending";
        private readonly string _datefrom = "datefrom";
        private readonly string _dateto = "dateto";
        private readonly string _sales = "sales";
        /// <summary>
        /// Each of these two segments is followed in the path by a literal "true" or "false" that
        /// carries the matching option.
        /// </summary>
        private readonly string _latepaymentInterest = "latepayment-interest";
        private readonly string _inactiveAccount = "include-inactive";
        private readonly string _mixpresale = "mixpresale";

        /// <summary>
        /// The three ObservableCollections are created before the loaders start, because both
        /// loaders call Clear on them. The loaders do not use the three injected services, so
        /// assigning those after the loaders start does not affect them.
        /// </summary>
        public CustomerDebtsViewModel(ICustomerDebtReport customerDebtReport, ISWFCustomerDebtPrintService sWFCustomerDebtPrintService, IPrintDialogService printDialogService) : base()
        {
            PageTitle = new PageTitle(Lang.CustomerDebtsReport, MaterialDesignIcons.AccountClockOutline);
            CategoriesCollection = new ObservableCollection<CategoryBind>();
            CustomersCollection = new ObservableCollection<CustomerBind>();
            MoneyCollection = new ObservableCollection<MoneyBind>();
            CustomerSearchCommand = new RelayCommand(SearchCustomer);
            CalculateCommand = new RelayCommand(CalculateCustomers);
            PrintCommand = new RelayCommand(PrintCustomerDebts);
            DateSelectCommand = new RelayCommand<string>(DateSelect);
            _customerToken = Guid.NewGuid().ToString();
            // Both loaders are async void and are not awaited. Each runs until its first await and
            // then returns here, so the constructor finishes while the requests are still in
            // flight.
            LoadCategoriesCollection();
            // The default range runs from one year before now to one year after now, both keeping
            // the current time of day.
            Datefrom = DateTime.Now.AddYears(-1);
            DateTo = DateTime.Now.AddYears(1);
            _customerDebtReport = customerDebtReport;
            _sWFCustomerDebtPrintService = sWFCustomerDebtPrintService;
            _printDialogService = printDialogService;
            LoadMoneyCollection();
            SelectType = "SalesOnCredit";
        }

        /// <summary>
        /// Maps a preset key from DateSelectCommand to a Datefrom/DateTo pair, and an unknown key
        /// leaves the range unchanged. Some presets keep the current time of day and others start
        /// at midnight. The print methods normalise both ends to whole days before sending, so that
        /// difference does not reach the request.
        /// </summary>
        private void DateSelect(string dateType)
        {
            switch (dateType)
            {
                case "today":
                    Datefrom = DateTime.Now;
                    DateTo = DateTime.Now;
                    break;

                case "thisweek":
                    Datefrom = DatetimeHelper.FirstDayOfTheWeek(DateTime.Now);
                    // Reads the backing field that the Datefrom setter has just written, so the
                    // range is the helper's first day of the week plus six days, seven days in
                    // all. A range starting on a Monday ends on the Sunday.
                    DateTo = datefrom.AddDays(6);
                    break;

                case "lastmonth":
                    var currDate = DateTime.Now;
                    // For any day in March, firstOfThisMonth is 1 March, the range starts on 1 February
                    // and ends the day before firstOfThisMonth, the last day of February. That end falls on
                    // the 28th or 29th depending on the year.
                    var firstOfThisMonth = new DateTime(currDate.Year, currDate.Month, 1);
                    Datefrom = firstOfThisMonth.AddMonths(-1);
                    DateTo = firstOfThisMonth.AddDays(-1); ;
                    break;

                case "thismonth":
                    var crrDate = DateTime.Now;
                    Datefrom = new DateTime(crrDate.Year, crrDate.Month, 1);
                    // In April, for example, the first of next month is 1 May and one day earlier
                    // is 30 April, so the range covers the whole current month whatever its
                    // length.
                    var firstOfNextMonth = new DateTime(crrDate.Year, crrDate.Month, 1).AddMonths(1);
                    DateTo = firstOfNextMonth.AddDays(-1);
                    break;

                case "lastyear":
                    var currYear = DateTime.Now;
                    // Covers the whole previous calendar year: it starts on 1 January of last year
                    // and ends the day before 1 January of this year, which is 31 December of last
                    // year.
                    Datefrom = new DateTime(currYear.Year - 1, 1, 1);
                    var firstOfThisYear = new DateTime(currYear.Year, 1, 1);
                    DateTo = firstOfThisYear.AddDays(-1);
                    break;

                case "thisyear":
                    var crrYear = DateTime.Now;
                    Datefrom = new DateTime(crrYear.Year, 1, 1);
                    DateTo = new DateTime(crrYear.Year, 12, 31);
                    break;

                case "oneyearago":
                    // A rolling twelve months that ends at the current moment rather than at a day
                    // boundary.
                    Datefrom = DateTime.Now.AddYears(-1);
                    DateTo = DateTime.Now;
                    break;
            }
        }

        public ICommand CustomerSearchCommand { get; private set; }
        public ICommand CalculateCommand { get; private set; }
        public ICommand PrintCommand { get; private set; }
        public ICommand DateSelectCommand { get; private set; }

        public DateTime Datefrom
        {
            get { return datefrom; }
            set { SetProperty(ref datefrom, value); }
        }

        public DateTime DateTo
        {
            get { return dateTo; }
            set { SetProperty(ref dateTo, value); }
        }

        public int TabPageIndex
        {
            get { return _tabPageIndex; }
            set { SetProperty(ref _tabPageIndex, value); }
        }

        public int TabOptionIndex
        {
            get { return _tabOptionIndex; }
            set { SetProperty(ref _tabOptionIndex, value); }
        }

        public bool IsInactiveAccount
        {
            get { return _isInactiveAccount; }
            set { SetProperty(ref _isInactiveAccount, value); }
        }

        public bool IsProductDetail
        {
            get { return _isProductDetail; }
            set { SetProperty(ref _isProductDetail, value); }
        }

        public bool IsSeparatePages
        {
            get { return _isSeparatePages; }
            set { SetProperty(ref _isSeparatePages, value); }
        }

        public bool IsCalculateInterest
        {
            get { return _isCalculateInterest; }
            set { SetProperty(ref _isCalculateInterest, value); }
        }

        public bool IsDateRange
        {
            get { return _isDateRange; }
            set { SetProperty(ref _isDateRange, value); }
        }

        /// <summary>
        /// The setter writes the field directly rather than through SetProperty, so only the
        /// per-category IsSelected changes are raised, not a change of this property. It expects
        /// CategoriesCollection to be non-null, which the constructor guarantees.
        /// </summary>
        public bool IsCheckAllCategories
        {
            get { return _isCheckAllCategories; }
            set
            {
                _isCheckAllCategories = value;
                // Every category's IsSelected is set to the new value, so checking the box selects
                // all categories and clearing it deselects all of them.
                CategoriesCollection.ToList().ForEach(x => x.IsSelected = value);
            }
        }

        public string SelectType
        {
            get { return _selectType; }
            set { SetProperty(ref _selectType, value); }
        }

        public string? CustomerRuc
        {
            get { return _customerRuc; }
            set { SetProperty(ref _customerRuc, value); }
        }

        /// <summary>
        /// PrintSummaryByCustomer, PrintSalesDebts, PrintSalesDebtsWithPresales and PrintPreSales
        /// each refuse to run while this is below 1. The value is used as the currency id in their
        /// endpoint paths.
        /// </summary>
        public int MoneySelectedId
        {
            get { return _moneySectedId; }
            set { SetProperty(ref _moneySectedId, value); }
        }

        public ObservableCollection<CategoryBind>? CategoriesCollection
        {
            get { return _categoriesCollection; }
            set { SetProperty(ref _categoriesCollection, value); }
        }

        public ObservableCollection<CustomerBind>? CustomersCollection
        {
            get { return _customersCollection; }
            set { SetProperty(ref _customersCollection, value); }
        }

        public ObservableCollection<MoneyBind>? MoneyCollection
        {
            get { return _moneyCollection; }
            set { SetProperty(ref _moneyCollection, value); }
        }

        /// <summary>
        /// Fetches the currency list starting at offset 0, with the page size taken from
        /// _variableService.LimitItem. It maps the results to MoneyBind and replaces the contents
        /// of MoneyCollection. On failure the collection keeps its previous contents and the error
        /// message is shown.
        /// </summary>
        private async void LoadMoneyCollection()
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var urlpath = $"{_prefix}{_version}/{_money}{_offset}/0{_limit}/{_variableService.LimitItem}";
                IsBusy = true;

                IEnumerable<MoneyRTO> response = await _apiService.GetListAsync<MoneyRTO>(urlpath, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<List<MoneyBind>>(response);

                // Clears and refills the existing instance rather than assigning a new collection,
                // so the control bound to MoneyCollection keeps the same object.
                MoneyCollection!.Clear();
                MoneyCollection.AddRange(collection);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Opens the customer account search and wires up its reply. When a message arrives, the
        /// Ruc of its first item goes into CustomerRuc. An empty message leaves CustomerRuc
        /// unchanged.
        /// </summary>
        private void SearchCustomer()
        {
            // Registration comes before navigation, so the handler is already in place when the
            // search view is able to send. The handler and the navigation both use _customerToken.
            WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this,
            _customerToken, (r, m) =>
            {
                var customerbind = m.Value.FirstOrDefault();
                if (customerbind is not null)
                {
                    CustomerRuc = customerbind.Ruc;
                }
            });

            // The search is limited to the session's current currency through MoneyId.
            // GoBackOnSelect lets a selection return to CustomerDebtsView, which is set as the
            // go-back view below.
            var memorycondition = new CustomerRequestCondition()
            {
                GoBackOnSelect = true,
                IsRequest = false,
                MoneyId = _variableService.MoneyRTO.Id
            };

            _navigationService.HavingParameter(x =>
            x.SetViewGoBack(typeof(CustomerDebtsView))
            .SetMessageToken(_customerToken)
            .SetPassObject(NavParameter).SetCondition(memorycondition))
                .Navigate<CustomerAccountSearchView>();
        }

        /// <summary>
        /// Fetches up to a fixed 200 categories, replaces CategoriesCollection with them and marks
        /// every one as selected. Tab 1 of CalculateCustomers therefore starts with all categories
        /// included.
        /// </summary>
        private async void LoadCategoriesCollection()
        {
            // A local reference is kept because LoadMoneyCollection also assigns
            // _cancelTokenSource while this request is pending. The finally block disposes this
            // local, so it always releases the source this method created.
            var categoriesTokenSource = new CancellationTokenSource();
            _cancelTokenSource = categoriesTokenSource;
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var urlpath = $"{_prefix}{_version}/{_categories}{_offset}/0{_limit}/200";
                IsBusy = true;

                var response = await _apiService.GetListAsync<CategoryRTO>(urlpath, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<List<CategoryBind>>(response);

                CategoriesCollection!.Clear();
                CategoriesCollection.AddRange(collection);
                CategoriesCollection.ToList().ForEach(x => { x.IsSelected = true; });
                // Brings the select-all flag in line with the selection made on the line above.
                // The setter walks the collection again and sets the same value.
                IsCheckAllCategories = true;
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                categoriesTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Fills CustomersCollection according to the active tab. Index 0 looks customers up by
        /// CustomerRuc and index 1 by the selected categories. Every other index does nothing.
        /// </summary>
        private async void CalculateCustomers()
        {
            switch (TabPageIndex)
            {
                case 0:
                    // A null or empty Ruc only raises a warning and sends no request.
                    if (string.IsNullOrEmpty(CustomerRuc))
                    {
                        _statusNotifyService.ShowWarning(Lang.RucNumberIsInvalid);
                        return;
                    }
                    await GetUserByRucAsync(CustomerRuc);
                    break;

                case 1:
                    // This query is deferred. Any and ToList each evaluate it against the current
                    // selection, and no request is made when no category is selected.
                    var categoryIds = CategoriesCollection!.Where(x => x.IsSelected).Select(x => x.Id);
                    if (!categoryIds.Any())
                    {
                        _statusNotifyService.ShowWarning(Lang.CategoryIsInvalid);
                        return;
                    }
                    await GetUserByCategoriesAsync(categoryIds.ToList());
                    break;

                case 2:
                    break;

                case 3:
                    break;

                case 4:
                    break;

                case 5:
                    break;

                case 6:
                    break;

                case 7:
                    break;
            }
        }

        /// <summary>
        /// Requests customers/taxpayerid/{ruc} with the Ruc inserted into the path as given. The
        /// mapped result replaces CustomersCollection, every customer is marked as selected and
        /// IsCheckedAll is set to match.
        /// </summary>
        private async Task GetUserByRucAsync(string ruc)
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var urlpath = $"{_prefix}{_version}/{_customers}/{_taxpayerid}/{ruc}";
                IsBusy = true;

                var response = await _apiService.GetListAsync<CustomerRTO>(urlpath, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<List<CustomerBind>>(response);

                CustomersCollection!.Clear();
                CustomersCollection.AddRange(collection);
                CustomersCollection.ToList().ForEach(x => { x.IsSelected = true; });
                IsCheckedAll = true;
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Posts the list of category ids to customers/categories and receives the matching
        /// customers. Like the Ruc lookup, it replaces CustomersCollection, selects every customer
        /// and sets IsCheckedAll.
        /// </summary>
        private async Task GetUserByCategoriesAsync(List<int> categoryIds)
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var urlpath = $"{_prefix}{_version}/{_customers}/{_categories}";
                IsBusy = true;

                var response = await _apiService.PostAsync<List<int>, List<CustomerRTO>>(urlpath, categoryIds, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<List<CustomerBind>>(response);

                CustomersCollection!.Clear();
                CustomersCollection.AddRange(collection);
                CustomersCollection.ToList().ForEach(x => { x.IsSelected = true; });
                IsCheckedAll = true;
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// The base handling runs first. Then the same value is applied to every customer in
        /// CustomersCollection, so the select-all control drives the customer selection the print
        /// methods read.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            CustomersCollection!.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// Dispatches on SelectType. Three kinds pass a ReportOptions snapshot of the date-range,
        /// interest and inactive-account flags. The summary takes no options and sends no dates.
        /// </summary>
        private void PrintCustomerDebts()
        {
            switch (SelectType)
            {
                case "SalesOnCredit":
                    PrintSalesDebts(new ReportOptions(IsDateRange, IsCalculateInterest, IsInactiveAccount));
                    break;

                case "PreSaleOnCredit":
                    PrintPreSales(new ReportOptions(IsDateRange, IsCalculateInterest, IsInactiveAccount));
                    break;

                case "SummaryByCustomer":
                    PrintSummaryByCustomer();
                    break;

                case "SaleAndPresale":
                    PrintSalesDebtsWithPresales(new ReportOptions(IsDateRange, IsCalculateInterest, IsInactiveAccount));
                    break;
            }
        }

        /// <summary>
        /// Checks first for at least one selected customer and then for a currency id of 1 or more;
        /// each failure shows its own warning. It then posts the ids to
        /// customerdebt/summary/money/{id}, builds the summary with the company data and opens it
        /// in the document view.
        /// </summary>
        private async void PrintSummaryByCustomer()
        {
            var customerIds = CustomersCollection!.Where(x => x.IsSelected).Select(x => x.Id).ToList();
            if (customerIds.Count < 1)
            {
                _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                return;
            }

            if (MoneySelectedId < 1)
            {
                _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                return;
            }

            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var urlpath = $"{_prefix}{_version}/{_customerdebt}/{_summary}/{_money}/{MoneySelectedId}";
                IsBusy = true;
                var collection = await _apiService.PostAsync<List<int>, List<CustomerDebtSummary>>(urlpath, customerIds, _variableService.Token, _cancelTokenSource.Token);

                // Categories are reset to all selected once the request returns, whether or not
                // any records came back.
                IsCheckAllCategories = true;
                IsBusy = false;

                // An empty result shows an information message and returns before the printer
                // lookup, so nothing is generated and no navigation happens.
                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowInformation(Lang.NoRecordsToPrint);
                    return;
                }

                // Uses the default installed printer name instead of asking the user.
                var printerName = _printDialogService.GetDefaultInstalledPrinterName();
                _sWFCustomerDebtPrintService.GenerateCustomerDebtsSummary(printerName, collection, _variableService.CompanyRTO);

                // Passes the print service's PrintDocument, which holds what the Generate call
                // just above produced. Generate must therefore run before this navigation.
                _navigationService.HavingParameter(x =>
                x.SetMaxItemSelect(1)
                .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                .SetViewGoBack(typeof(CustomerDebtsView)))
                    .Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Posts the selected customer ids to customerdebt/pendinginvoices. When records come back,
        /// it opens the document view with the print service's current PrintDocument.
        /// </summary>
        private async void PrintDetailedbyInvoices(ReportOptions reportOptions)
        {
            var customerIds = CustomersCollection!.Where(x => x.IsSelected).Select(x => x.Id).ToList();
            if (customerIds.Count < 1)
            {
                _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                return;
            }

            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var urlpath = $"{_prefix}{_version}/{_customerdebt}/{_pendinginvoices}";
                IsBusy = true;
                var collection = await _apiService.PostAsync<List<int>, List<CustomerDebtRPT>>(urlpath, customerIds, _variableService.Token, _cancelTokenSource.Token);
                var path = Path.Combine(_variableService.BaseAppPath, "CustomerDebts.pdf");

                IsCheckAllCategories = true;
                IsBusy = false;

                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowInformation(Lang.NoRecordsToPrint);
                    return;
                }

                var printerName = _printDialogService.GetDefaultInstalledPrinterName();

                _navigationService.HavingParameter(x =>
                x.SetMaxItemSelect(1)
                .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                .SetViewGoBack(typeof(CustomerDebtsView)))
                    .Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Requires at least one selected customer and a currency id of 1 or more. It posts the ids
        /// to the pending-sales endpoint, has the service build the debt report from the returned
        /// CustomerDebt rows and opens the result.
        /// </summary>
        private async void PrintSalesDebts(ReportOptions reportOptions)
        {
            var customerIds = CustomersCollection!.Where(x => x.IsSelected).Select(x => x.Id).ToList();
            if (customerIds.Count < 1)
            {
                _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                return;
            }

            if (MoneySelectedId < 1)
            {
                _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                return;
            }

            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                // The flags are written as lowercase literals because bool.ToString would give
                // "True" or "False".
                var latepaymentInterest = reportOptions.IsCalculateInteres ? "true" : "false";
                var isInactiveAccount = reportOptions.IsInactiveAccount ? "true" : "false";
                // With MoneySelectedId 2, inactive accounts off and interest on, the part after
                // the prefix and version is
                // /customerdebt/pending/sales/money/2/include-inactive/false/latepayment-interest/true.
                var urlpath = $"{_prefix}{_version}/{_customerdebt}/{_pending}/{_sales}/{_money}/{MoneySelectedId}/{_inactiveAccount}/{isInactiveAccount}/{_latepaymentInterest}/{latepaymentInterest}";
                if (reportOptions.IsDateRange)
                {
                    // SetTimeFirstOfDay and SetTimeEndOfDay are applied before ToUniversalTime, so
                    // the local day boundaries are what gets converted and formatted for the URL.
                    // A preset that kept the current time of day therefore still sends whole days.
                    var df = DatetimeHelper.ToUrlDatetime(Datefrom.SetTimeFirstOfDay().ToUniversalTime());
                    var dt = DatetimeHelper.ToUrlDatetime(DateTo.SetTimeEndOfDay().ToUniversalTime());
                    urlpath += $"/{_datefrom}/{df}/{_dateto}/{dt}";
                }

                IsBusy = true;
                var collection = await _apiService.PostAsync<List<int>, List<CustomerDebt>>(urlpath, customerIds, _variableService.Token, _cancelTokenSource.Token);

                IsCheckAllCategories = true;
                IsBusy = false;

                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowInformation(Lang.NoRecordsToPrint);
                    return;
                }

                // The builder collects the printer name, the local date range, the rows and the
                // date-range flag into one parameter object for the print service.
                var parameters = new ReportParamBuilder<CustomerDebt>().AddPrinterName(_printDialogService.GetDefaultInstalledPrinterName()).AddDateRange(Datefrom, dateTo)
                    .AddCollection(collection).SetIsDateRange(IsDateRange).Build();

                // Fills the service's PrintDocument, which the navigation below hands to
                // ReportDocumentView.
                _sWFCustomerDebtPrintService.GenerateCustomerDebts(parameters);

                _navigationService.HavingParameter(x =>
                x.SetMaxItemSelect(1)
                .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                .SetViewGoBack(typeof(CustomerDebtsView)))
                    .Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Same flow and checks as PrintSalesDebts, but the mixpresale segment follows sales in the
        /// path and GenerateCustomerSaleWithPreSale lays out the document.
        /// </summary>
        private async void PrintSalesDebtsWithPresales(ReportOptions reportOptions)
        {
            var customerIds = CustomersCollection!.Where(x => x.IsSelected).Select(x => x.Id).ToList();
            if (customerIds.Count < 1)
            {
                _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                return;
            }

            if (MoneySelectedId < 1)
            {
                _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                return;
            }

            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var latepaymentInterest = reportOptions.IsCalculateInteres ? "true" : "false";
                var isInactiveAccount = reportOptions.IsInactiveAccount ? "true" : "false";
                // For example,
                // /customerdebt/pending/sales/mixpresale/money/2/include-inactive/false/latepayment-interest/true,
                // with the date segments appended when the range is on.
                var urlpath = $"{_prefix}{_version}/{_customerdebt}/{_pending}/{_sales}/{_mixpresale}/{_money}/{MoneySelectedId}/{_inactiveAccount}/{isInactiveAccount}/{_latepaymentInterest}/{latepaymentInterest}";

                if (reportOptions.IsDateRange)
                {
                    var df = DatetimeHelper.ToUrlDatetime(Datefrom.SetTimeFirstOfDay().ToUniversalTime());
                    var dt = DatetimeHelper.ToUrlDatetime(DateTo.SetTimeEndOfDay().ToUniversalTime());
                    urlpath += $"/{_datefrom}/{df}/{_dateto}/{dt}";
                }

                IsBusy = true;
                var collection = await _apiService.PostAsync<List<int>, List<CustomerDebt>>(urlpath, customerIds, _variableService.Token, _cancelTokenSource.Token);

                IsCheckAllCategories = true;
                IsBusy = false;

                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowInformation(Lang.NoRecordsToPrint);
                    return;
                }

                var parameters = new ReportParamBuilder<CustomerDebt>().AddPrinterName(_printDialogService.GetDefaultInstalledPrinterName()).AddDateRange(Datefrom, dateTo)
                    .AddCollection(collection).SetIsDateRange(IsDateRange).Build();

                _sWFCustomerDebtPrintService.GenerateCustomerSaleWithPreSale(parameters);

                _navigationService.HavingParameter(x =>
                x.SetMaxItemSelect(1)
                .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                .SetViewGoBack(typeof(CustomerDebtsView)))
                    .Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Same flow and checks as PrintSalesDebts, but the path uses the presales segment in place
        /// of sales and GenerateCustomerPreSaleDebts builds the document.
        /// </summary>
        private async void PrintPreSales(ReportOptions reportOptions)
        {
            var customerIds = CustomersCollection!.Where(x => x.IsSelected).Select(x => x.Id).ToList();
            if (customerIds.Count < 1)
            {
                _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                return;
            }

            if (MoneySelectedId < 1)
            {
                _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                return;
            }

            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                var latepaymentInterest = reportOptions.IsCalculateInteres ? "true" : "false";
                var isInactiveAccount = reportOptions.IsInactiveAccount ? "true" : "false";
                var urlpath = $"{_prefix}{_version}/{_customerdebt}/{_pending}/{_presales}/{_money}/{MoneySelectedId}/{_inactiveAccount}/{isInactiveAccount}/{_latepaymentInterest}/{latepaymentInterest}";

                if (reportOptions.IsDateRange)
                {
                    var df = DatetimeHelper.ToUrlDatetime(Datefrom.SetTimeFirstOfDay().ToUniversalTime());
                    var dt = DatetimeHelper.ToUrlDatetime(DateTo.SetTimeEndOfDay().ToUniversalTime());
                    urlpath += $"/{_datefrom}/{df}/{_dateto}/{dt}";
                }

                IsBusy = true;
                var collection = await _apiService.PostAsync<List<int>, List<CustomerDebt>>(urlpath, customerIds, _variableService.Token, _cancelTokenSource.Token);

                IsCheckAllCategories = true;
                IsBusy = false;

                if (collection.Count == 0)
                {
                    _statusNotifyService.ShowInformation(Lang.NoRecordsToPrint);
                    return;
                }

                var parameters = new ReportParamBuilder<CustomerDebt>().AddPrinterName(_printDialogService.GetDefaultInstalledPrinterName()).AddDateRange(Datefrom, dateTo)
                    .AddCollection(collection).SetIsDateRange(IsDateRange).Build();

                _sWFCustomerDebtPrintService.GenerateCustomerPreSaleDebts(parameters);

                _navigationService.HavingParameter(x =>
                x.SetMaxItemSelect(1)
                .SetPassObject(_sWFCustomerDebtPrintService.PrintDocument, NavParameter)
                .SetViewGoBack(typeof(CustomerDebtsView)))
                    .Navigate<ReportDocumentView>();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                _cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// The base handling runs first, then the top bar gets this screen's title, which the
        /// constructor built.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle!);
        }

        /// <summary>
        /// A positional record that snapshots the three report flags at the moment the print branch
        /// is chosen, and is passed by value to the print methods.
        /// </summary>
        private record ReportOptions(bool IsDateRange, bool IsCalculateInteres, bool IsInactiveAccount);
    }
}
