/*
 * Drives a sales lookup screen. The user picks a filter tab, and the screen builds a route from
 * the chosen box, shop, operation type, currency, customer, person, invoice number or internal
 * number plus a date range, then fills SalesCollection and TotalSale from the API. At
 * construction, four lookup lists (money, shops, boxes, operation types) are fetched at the same
 * time to feed the filter pickers. Each listed sale then offers actions that fetch its full report
 * to print in one of several layouts, open a PDF, assign, cancel or change an invoice number, or
 * delete the sale. Customer and person filters are filled by navigating to a search page and
 * listening on a per-instance messenger token. The actions share the inherited _cancelTokenSource,
 * _apiService, IsBusy flag and status notifications, and going back depends on the NavParameter
 * captured in OnNavigateToAsync.
 */
namespace Freedom.UICore.ViewModels.ReportViews
{
    /// <summary>
    /// Services such as _apiService, _mapper, _navigationService, _variableService and the
    /// _cancelTokenSource field come from BaseViewModel. Every API call here passes
    /// _variableService.Token along with the path and a token that cancels after the interval from
    /// _findResourcesService.
    /// </summary>
    public class VisualizeSaleViewModel:BaseViewModel
    {
        private DateTime datefrom;
        private DateTime dateTo;
        private decimal _totalSale;
        private int _boxSectedId;
        private int _customerAccountId;
        private int _moneySectedId;
        private int _operationTypeSectedId;
        /// <summary>
        /// Chooses which of the six filter modes (0 to 5) CalculateSales runs. Any other value
        /// matches no case, so the calculate command does nothing.
        /// </summary>
        private int _tabPageIndex;
        private ObservableCollection<BoxBind> _boxCollection;
        private ObservableCollection<MoneyBind> _moneyCollection;
        private ObservableCollection<OperationTypeBind> _operationTypeCollection;
        private ObservableCollection<SaleBind> _salesCollection;

        private readonly IPrintDialogService _printDialogService;
        private readonly ISWFSalePrintService _sWFSalePrintService;
        private readonly ISaleReport _saleReport;
        /// <summary>
        /// Literal route segments. CalculateSales and the row actions join them after _prefix and
        /// _version to form API paths.
        /// </summary>
        private readonly string _sales = "sales";
        private readonly string _box = "box";
        private readonly string _shops = "shops";
        private readonly string _shop = "shop";
        private readonly string _datefrom = "datefrom";
        private readonly string _dateto = "dateto";
        private readonly string _operationtype = "operationtype";
        private readonly string _money = "money";
        private readonly string _customeraccount = "customeraccount";
        private readonly string _report = "report";
        private readonly string _invoice = "invoice";
        private readonly string _internalControl = "internalControl";
        private readonly string _person = "person";
        private readonly string _cancelInvoiceNumber = "cancelInvoiceNumber";
        private readonly string _posDocumentId = "posDocumentId";
        private readonly string _saleId = "saleId";
        /// <summary>
        /// Random GUIDs, one pair per instance. They serve as messenger tokens, so a selection sent
        /// under one token reaches only the handler this instance registered with it.
        /// </summary>
        private readonly string _customerToken;
        private string _customerName;
        private string _internalNumber;
        private string? _invoiceNumber;
        public string _personToken;
        private int _personId;
        private string? _personName;
        private ObservableCollection<ShopBind> _shopCollection;
        private int _shopSelectedId;

        /// <summary>
        /// The collections are created before the loads start because each load calls Clear and
        /// AddRange on the existing instance instead of assigning a new one.
        /// </summary>
        public VisualizeSaleViewModel(IPrintDialogService printDialogService,
            ISWFSalePrintService sWFSalePrintService,
            ISaleReport saleReport)
        {
            PageTitle = new PageTitle(Lang.VisualizeSalesBill, MaterialDesignIcons.NoteSearch);

            _printDialogService = printDialogService;
            _sWFSalePrintService = sWFSalePrintService;
            _saleReport = saleReport;

            MoneyCollection = [];
            BoxCollection = [];
            OperationTypeCollection = [];
            SalesCollection = [];
            ShopCollection = [];

            // Both dates start at the current moment. CalculateSales passes them through the
            // helper's first-of-day and end-of-day setters before use, so leaving them unchanged
            // queries the current day.
            Datefrom = DateTime.Now;
            DateTo = DateTime.Now;

            // The commands built with RelayCommand<SaleBind> receive the sale row as their command
            // parameter. CustomerCommand, PersonCommand and CalculateCommand take none.
            CustomerCommand = new RelayCommand(SearchCustomer);
            PersonCommand = new RelayCommand(SearchPerson);
            CalculateCommand = new RelayCommand(CalculateSales);
            SelectCommand = new RelayCommand<SaleBind>(SelecteItem);
            DeleteInvoiceCommand = new RelayCommand<SaleBind>(DeleteSale);
            CancelInvoiceNumberCommand = new RelayCommand<SaleBind>(CancelInvoiceNumber);
            PrintInvoiceLX350Command = new RelayCommand<SaleBind>(PrintInvoiceLX350);
            PrintInternalControlLX350Command = new RelayCommand<SaleBind>(PrintInternalControlLX350);
            PrintInternalControlTMT20Command = new RelayCommand<SaleBind>(PrintInternalControlTMT20);
            PrintInternalControlTMU220Command = new RelayCommand<SaleBind>(PrintInternalControlTMU220);
            VisualizeInternalControlCommand = new RelayCommand<SaleBind>(VisualizeInternalControl);
            PrintInternalControlDualCommand = new RelayCommand<SaleBind>(PrintInternalControlDual);
            ChangeInvoiceNumCommand = new RelayCommand<SaleBind>(ChangeInvoiceNum);
            SendByEmailCommand = new RelayCommand<SaleBind>(SendByEmail);

            _customerToken = Guid.NewGuid().ToString();
            _personToken = Guid.NewGuid().ToString();

            // These four loads are async void and are not awaited, so they run together. Each
            // one creates and disposes its own cancellation source, so a load that finishes first
            // does not affect a source that a still-running load is using.
            LoadMoneyCollection();
            LoadShopCollection();
            LoadBoxCollection();
            LoadOperationTypeCollection();
        }

        /// <summary>
        /// A null row only shows an error. Otherwise the row object itself is handed to
        /// ChangeInvoiceNumView, which opens modally with VisualizeSaleView as the return view.
        /// </summary>
        private void ChangeInvoiceNum(SaleBind bind)
        {
            if (bind == null)
            {
                _statusNotifyService.ShowError("SaleBind Is Null");
            }
            else
            {
                _modalNavigationService
                .HavingParameter(x => x.SetViewGoBack(typeof(VisualizeSaleView)).SetPassObject(bind))
                .NavigateModal<ChangeInvoiceNumView>();
            }
        }

        public ICommand CalculateCommand { get; set; }
        public ICommand CustomerCommand { get; set; }
        public ICommand PersonCommand { get; set; }
        public ICommand SelectCommand { get; set; }
        public ICommand DeleteInvoiceCommand { get; set; }
        public ICommand CancelInvoiceNumberCommand { get; set; }
        public ICommand PrintInvoiceLX350Command { get; set; }
        public ICommand PrintInternalControlLX350Command { get; set; }
        public ICommand PrintInternalControlTMT20Command { get; set; }
        public ICommand PrintInternalControlTMU220Command { get; set; }
        public ICommand PrintInternalControlDualCommand { get; set; }
        public ICommand VisualizeInternalControlCommand { get; set; }
        public ICommand SendByEmailCommand { get; set; }
        public ICommand ChangeInvoiceNumCommand { get; set; }
        /// <summary>
        /// The Selected properties and the Sected fields are the same storage. CalculateSales
        /// validates through the properties but partly reads the fields when building paths, so
        /// both always agree.
        /// </summary>
        public int MoneySelectedId { get => _moneySectedId; set => SetProperty(ref _moneySectedId, value); }
        public int ShopSelectedId { get => _shopSelectedId; set => SetProperty(ref _shopSelectedId, value); }
        public int BoxSelectedId { get => _boxSectedId; set => SetProperty(ref _boxSectedId, value); }
        public int OperationTypeSelectedId { get => _operationTypeSectedId; set => SetProperty(ref _operationTypeSectedId, value); }
        public DateTime Datefrom { get => datefrom; set => SetProperty(ref datefrom, value); }
        public DateTime DateTo { get => dateTo; set => SetProperty(ref dateTo, value); }
        public int TabPageIndex { get => _tabPageIndex; set => SetProperty(ref _tabPageIndex, value); }
        public int CustomerAccountId { get => _customerAccountId; set => SetProperty(ref _customerAccountId, value); }
        public int PersonId { get => _personId; set => SetProperty(ref _personId, value); }
        public string? PersonName { get => _personName; set => SetProperty(ref _personName, value); }
        public string CustomerName { get => _customerName; set => SetProperty(ref _customerName, value); }
        public string InternalNumber { get => _internalNumber; set => SetProperty(ref _internalNumber, value); }
        public string? InvoiceNumber { get => _invoiceNumber; set => SetProperty(ref _invoiceNumber, value); }
        public ObservableCollection<ShopBind> ShopCollection
        {
            get => _shopCollection;
            set => SetProperty(ref _shopCollection, value);
        }
        public ObservableCollection<MoneyBind> MoneyCollection
        {
            get => _moneyCollection;
            set => SetProperty(ref _moneyCollection, value);
        }
        public ObservableCollection<BoxBind> BoxCollection
        {
            get => _boxCollection;
            set => SetProperty(ref _boxCollection, value);
        }
        public ObservableCollection<OperationTypeBind> OperationTypeCollection
        {
            get => _operationTypeCollection;
            set => SetProperty(ref _operationTypeCollection, value);
        }
        /// <summary>
        /// Holds the current result rows. GetSaleCollection and GetSaleEntity replace its contents
        /// in place, and the invoice and delete actions edit or remove rows inside it.
        /// </summary>
        public ObservableCollection<SaleBind> SalesCollection
        {
            get => _salesCollection;
            set => SetProperty(ref _salesCollection, value);
        }

        /// <summary>
        /// The sum of TotalNet over the listed rows. It is recomputed after a list load, a
        /// single-sale load and a delete, but not when an invoice number is set or cleared.
        /// </summary>
        public decimal TotalSale { get => _totalSale; set => SetProperty(ref _totalSale, value); }

        /// <summary>
        /// Registers the reply handler under _customerToken first, then navigates to the customer
        /// search page with that token, so the selection comes back through the messenger and not
        /// through a return value.
        /// </summary>
        private void SearchCustomer()
        {
            WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this, _customerToken, (r, m) =>
            {
                // Only the first item of the message's Value is used. An empty value leaves
                // CustomerAccountId and CustomerName as they were.
                var c = m.Value.FirstOrDefault();
                if (c != null)
                {
                    CustomerAccountId = c.Id;
                    // For example, AccountNum 1024 gives "(1024) - " followed by the customer's
                    // full name. Case 2 of CalculateSales filters by this id, not by the displayed
                    // text.
                    CustomerName = $"({c.AccountNum}) - {c.CustomerFullName}";
                }
            });

            // The condition carries the session currency id from MoneyRTO. NavParameter goes as
            // the pass object so that OnNavigateToAsync can recover it when the search page
            // returns here.
            var condition = new CustomerRequestCondition() { GoBackOnSelect = true, IsRequest = false, MoneyId = _variableService.MoneyRTO.Id };
            _navigationService
                .HavingParameter(x => x.SetViewGoBack(typeof(VisualizeSaleView)).SetMessageToken(_customerToken).SetPassObject(NavParameter).SetCondition(condition))
                .Navigate<CustomerAccountSearchView>();
        }
        /// <summary>
        /// Works like SearchCustomer but on _personToken, and passes false as the condition instead
        /// of a request-condition object.
        /// </summary>
        private void SearchPerson()
        {
            WeakMessengerPlus.RegisterPlus<VMSendMessage<PersonBind>, string>(WeakReferenceMessenger.Default, this, _personToken, (r, m) =>
            {
                var c = m.Value.FirstOrDefault();
                if (c != null)
                {
                    // Shown as the full name followed by the card id in parentheses. Case 5 of
                    // CalculateSales requires both this text and PersonId to be set.
                    PersonName = $"{c.FullName} - ({c.CardId})";
                    PersonId = c.Id;
                }
            });

            _navigationService
                .HavingParameter(x => x.SetViewGoBack(typeof(VisualizeSaleView)).SetMessageToken(_personToken).SetPassObject(NavParameter).SetCondition(false))
                .Navigate<PersonSearchView>();
        }

        /// <summary>
        /// Validates the filters of the active tab, then builds that tab's route. Tabs 0, 1, 2 and
        /// 5 load a list through GetSaleCollection, and tabs 3 and 4 load one sale through
        /// GetSaleEntity. A failed check shows a warning and breaks out, leaving the previous
        /// results and total on screen.
        /// </summary>
        private void CalculateSales()
        {
            // Both bounds are moved to day limits in local time, converted to UTC with
            // ToUniversalTime, and then formatted for the URL. Tabs 3 and 4 compute them but
            // ignore them.
            string _datefromTxt = DatetimeHelper.ToUrlDatetime(DatetimeHelper.SetTimeFirstOfDay(Datefrom).ToUniversalTime());
            string _dateToTxt = DatetimeHelper.ToUrlDatetime(DatetimeHelper.SetTimeEndOfDay(DateTo).ToUniversalTime());
            string path;
            switch (TabPageIndex)
            {
                case 0:

                    // Checks run in order, so only the first missing value produces a warning.
                    // With no box and no currency chosen, the user sees only the box warning.
                    if (BoxSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.BoxIsInvalid);
                        break;
                    }
                    else if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        break;
                    }

                    // With box 3 and currency 1 the route ends in
                    // sales/box/3/money/1/datefrom/{from}/dateto/{to}, where the two dates are the
                    // formatted UTC strings.
                    path = $"{_prefix}{_version}/{_sales}/{_box}/{_boxSectedId}/{_money}/{_moneySectedId}/{_datefrom}/{_datefromTxt}/{_dateto}/{_dateToTxt}";

                    GetSaleCollection(path);

                    break;
                case 1:
                    // Needs the operation type, currency and shop, checked in that order. The shop
                    // id is the one from ShopCollection, not the session shop that the box list
                    // uses.
                    if (OperationTypeSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.OperationTypeIsInvalid);
                        break;
                    }
                    else if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        break;
                    }
                    else if (ShopSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.ShopIsInvalid);
                        break;
                    }

                    path = $"{_prefix}{_version}/{_sales}/{_operationtype}/{_operationTypeSectedId}/{_shop}/{ShopSelectedId}/{_money}/{_moneySectedId}/{_datefrom}/{_datefromTxt}/{_dateto}/{_dateToTxt}";
                    GetSaleCollection(path);
                    break;

                case 2:
                    // The customer route carries only the account id and dates. The currency
                    // picker is neither checked nor sent on this tab.
                    if (CustomerAccountId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                        break;
                    }

                    path = $"{_prefix}{_version}/{_sales}/{_customeraccount}/{CustomerAccountId}/{_datefrom}/{_datefromTxt}/{_dateto}/{_dateToTxt}";
                    GetSaleCollection(path);

                    break;

                case 3:
                    // Rejects empty text and any text for which ExtractLongFromString returns 0.
                    // The number placed in the route is that same extracted value, not the raw
                    // text.
                    if (string.IsNullOrEmpty(InvoiceNumber) || InvoiceNumber.ExtractLongFromString() == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.InvoiceNumberIsNotValid);
                        break;
                    }

                    // Looks up one sale by invoice number with no date range. GetSaleEntity then
                    // replaces the list with that single row.
                    path = $"{_prefix}{_version}/{_sales}/{_report}/{_invoice}/{InvoiceNumber.ExtractLongFromString()}";
                    GetSaleEntity(path);

                    break;

                case 4:
                    // Same pattern as tab 3, keyed on the internal control number instead of the
                    // invoice number.
                    if (string.IsNullOrEmpty(InternalNumber) || InternalNumber.ExtractLongFromString() == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.InternalControlIsInvalid);
                        break;
                    }
                    path = $"{_prefix}{_version}/{_sales}/{_report}/{_internalControl}/{InternalNumber.ExtractLongFromString()}";
                    GetSaleEntity(path);

                    break;
                case 5:
                    // Needs both a displayed person name and a non-zero PersonId. The currency
                    // check here uses less than 1, so a negative id is also refused, while the
                    // other tabs only refuse 0.
                    if (string.IsNullOrEmpty(PersonName) || PersonId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.PersonIdIsInvalid);
                        break;
                    }
                    else if (MoneySelectedId < 1)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        break;
                    }
                    path = $"{_prefix}{_version}/{_sales}/{_person}/{PersonId}/{_money}/{_moneySectedId}/{_datefrom}/{_datefromTxt}/{_dateto}/{_dateToTxt}";
                    GetSaleCollection(path);
                    break;
            }

        }
        private void SendByEmail(SaleBind obj)
        {
        }
        /// <summary>
        /// Fetches the full sale report and opens the generated PDF with the shell's default
        /// handler. The method does not wait for the viewer to close.
        /// </summary>
        private async void VisualizeInternalControl(SaleBind saleBind)
        {

            // The connectivity check runs before IsBusy is raised, so an offline attempt only
            // shows a warning and leaves the busy state untouched.
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource = new CancellationTokenSource();
                // The shared _cancelTokenSource field is replaced here and disposed in finally, so
                // the request is cancelled once the configured interval elapses.
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                var path = $"{_prefix}{_version}/Sales/{saleBind.Id}";
                var report = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
                // IsBusy is cleared before PDF generation. An exception from generating or opening
                // the file still reaches the catch, which shows its message.
                IsBusy = false;
                if (report != null)
                {
                    var fullpath =_saleReport.GeneratePrintSaleInternalControlPDF(report);
                    Process.Start(new ProcessStartInfo(fullpath) { UseShellExecute = true });
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Fetches the sale report by id and prints it in the 40-column matrix ticket layout on the
        /// printer chosen through the print dialog service. The other internal-control print
        /// methods follow the same steps and differ only in the layout call.
        /// </summary>
        private async void PrintInternalControlTMU220(SaleBind saleBind)
        {

            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                int posDocumentId = _variableService.PosSetting.PosDocumentId;
                var path = $"{_prefix}{_version}/{_sales}/{saleBind.Id}";
                var report = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (report != null)
                {
                    // When the dialog service returns a null or empty name, nothing is printed and
                    // no message is shown.
                    var _printDocumentName = _printDialogService.GetPrinterName();
                    if (!string.IsNullOrEmpty(_printDocumentName))
                        _saleReport.PrintSaleTicketMatrix40Col(_printDocumentName, [report]);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Same flow as the 40-column method, but it prints the 48-column thermal ticket layout.
        /// </summary>
        private async void PrintInternalControlTMT20(SaleBind saleBind)
        {

            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                int posDocumentId = _variableService.PosSetting.PosDocumentId;
                var path = $"{_prefix}{_version}/{_sales}/{saleBind.Id}";
                var report = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (report != null)
                {
                    var _printDocumentName = _printDialogService.GetPrinterName();
                    if (!string.IsNullOrEmpty(_printDocumentName))
                        _saleReport.PrintSaleTicketThermal48Col(_printDocumentName, [report]);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Same flow, printing the matrix internal-control layout.
        /// </summary>
        private async void PrintInternalControlLX350(SaleBind saleBind)
        {

            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                int posDocumentId = _variableService.PosSetting.PosDocumentId;
                var path = $"{_prefix}{_version}/{_sales}/{saleBind.Id}";
                var report = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (report != null)
                {
                    var _printDocumentName = _printDialogService.GetPrinterName();
                    if (!string.IsNullOrEmpty(_printDocumentName))
                        _saleReport.PrintSaleMatrixInternalControl(_printDocumentName, [report]);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Builds the document for the default installed printer without asking the user, then
        /// shows it on ReportDocumentView instead of printing directly.
        /// </summary>
        private async void PrintInternalControlDual(SaleBind saleBind)
        {

            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                int posDocumentId = _variableService.PosSetting.PosDocumentId;
                var path = $"{_prefix}{_version}/{_sales}/{saleBind.Id}";
                var report = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (report != null)
                {
                    var _printDocumentName = _printDialogService.GetDefaultInstalledPrinterName();
                    var _documentPrint = _sWFSalePrintService.InternalControlDual(_printDocumentName, [report], _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);
                    // The built document and NavParameter both travel as pass objects, and
                    // VisualizeSaleView is named as the return view so the preview can come back
                    // here.
                    _navigationService
                        .HavingParameter(x => x.SetMaxItemSelect(1).SetPassObject(_documentPrint, NavParameter).SetViewGoBack(typeof(VisualizeSaleView)))
                        .Navigate<ReportDocumentView>();
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Asks the server to issue an invoice for the sale under the terminal's PosDocumentId,
        /// then prints the returned report in the matrix invoice layout.
        /// </summary>
        private async void PrintInvoiceLX350(SaleBind saleBind)
        {
            // Only a sale whose Invoice is null gets past this check. Any row that already has a
            // number, including 0, gets the warning.
            if (saleBind.Invoice != null || saleBind.Invoice > 0)
            {
                _statusNotifyService.ShowWarning(Lang.InvoiceAlreadyGenerated);
                return;
            }

            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

                int posDocumentId = _variableService.PosSetting.PosDocumentId;
                // With PosDocumentId 7 and sale 42 the route ends in
                // sales/invoice/posDocumentId/7/saleId/42.
                var path = $"{_prefix}{_version}/{_sales}/{_invoice}/{_posDocumentId}/{posDocumentId}/{_saleId}/{saleBind.Id}";
                var report = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (report != null)
                {
                    // The returned invoice number is written into the listed row before printing,
                    // so the list shows it even if printing then throws.
                    UpdateInvoiceNum(report);
                    var _printDocumentName = _printDialogService.GetPrinterName();
                    _saleReport.PrintSaleMatrixInvoice(_printDocumentName, report);
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Searches the listed rows in order and copies the invoice from the report into the first
        /// row with the same Id. If no row matches, nothing changes.
        /// </summary>
        private void UpdateInvoiceNum(SaleRPT saleInvoiceRpt)
        {
            foreach (var item in SalesCollection)
            {
                if (item.Id == saleInvoiceRpt.Id)
                {
                    item.Invoice = saleInvoiceRpt.Invoice;
                    return;
                }
            }
        }
        /// <summary>
        /// Rows with no invoice are ignored silently. Otherwise, after confirmation, a PUT asks the
        /// server to cancel the sale's invoice number.
        /// </summary>
        private async void CancelInvoiceNumber(SaleBind obj)
        {
            if (obj.Invoice == null)
                return;

            // Only an OK answer proceeds. Any other result leaves the server and the list
            // untouched.
            var resp = _messageService.ShowConfirmation(Lang.CancelInvoiceNumber + "?", Lang.Cancel);
            if (resp == MessageBoxResult.OK)
            {

                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                try
                {
                    var path = $"{_prefix}{_version}/{_sales}/{_cancelInvoiceNumber}/{obj.Id}";
                    IsBusy = true;
                    // The PUT sends an empty body. Any reply that does not throw counts as
                    // success, and every listed row with this Id has its Invoice cleared, so tab
                    // 0's invoice action can then be used on it again.
                    var isSuccess = await _apiService.PutAsync<string>(path, "", _variableService.Token, _cancelTokenSource.Token);
                    foreach (var item in SalesCollection)
                    {
                        if (item.Id == obj.Id)
                        {
                            item.Invoice = null;
                        }
                    }
                    IsBusy = false;
                    _statusNotifyService.ShowSuccess(Lang.UpdateSuccessful);
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    _statusNotifyService.ShowError(ex.Message);
                }
                finally { _cancelTokenSource.Dispose(); }
            }
        }
        /// <summary>
        /// After confirmation, deletes the sale on the server and then removes it from the list and
        /// recomputes the total.
        /// </summary>
        private async void DeleteSale(SaleBind? saleBind)
        {
            if (saleBind == null)
                return;

            var resp = _messageService.ShowConfirmation(Lang.ReallyIntendsToDelete + "?", Lang.Delete);
            if (resp == MessageBoxResult.OK)
            {

                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                try
                {
                    var path = $"{_prefix}{_version}/{_sales}/{saleBind.Id}";
                    IsBusy = true;
                    var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                    // A false result from DeleteAsync ends quietly: the busy state is cleared, no
                    // message is shown, the list is kept, and finally still disposes the source.
                    if (!isSuccess) { IsBusy = false; return; }
                    // Single throws if the row is no longer listed, for example when the list was
                    // reloaded meanwhile. The catch then shows that error even though the server
                    // delete has already happened. TotalSale is recalculated after the removal.
                    SalesCollection.Remove(SalesCollection.Where(x => x.Id == saleBind.Id).Single());
                    TotalSale = SalesCollection.Sum(x => x.TotalNet);
                    IsBusy = false;
                    _statusNotifyService.ShowSuccess(Lang.UpdateSuccessful);
                }
                catch (Exception ex)
                {
                    IsBusy = false;
                    _statusNotifyService.ShowError(ex.Message);
                }
                finally { _cancelTokenSource.Dispose(); }
            }
        }

        private void SelecteItem(SaleBind? sale)
        {
            if (sale != null)
            {
            }
        }

        /// <summary>
        /// Loads the boxes of the session's shop, capped at LimitItem. On failure IsBusy is
        /// cleared.
        /// </summary>
        private async void LoadBoxCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Boxes are requested for the session shop from _variableService.ShopRTO, starting
                // at offset 0 and limited to LimitItem entries.
                var path = $"{_prefix}{_version}/Boxes/shop/{_variableService.ShopRTO.Id}/offset/0/limit/{_variableService.LimitItem}";
                IsBusy = true;
                var response = await _apiService.GetListAsync<BoxRTO>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<BoxBind>>(response);
                BoxCollection.Clear();
                BoxCollection.AddRange(collection);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Shared by tabs 0, 1, 2 and 5. It fetches SaleRTO rows, maps them to SaleBind, replaces
        /// the list contents and recomputes the total.
        /// </summary>
        private async void GetSaleCollection(string path)
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<SaleRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<IEnumerable<SaleBind>>(response);
                SalesCollection.Clear();
                SalesCollection.AddRange(collection);
                // For example, rows with TotalNet 100.00, 250.50 and 49.50 give 400.00. An empty
                // response gives 0.
                TotalSale = SalesCollection.Sum(x => x.TotalNet);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        /// <summary>
        /// Used by the invoice and internal-number tabs. The single mapped sale replaces whatever
        /// the list held.
        /// </summary>
        private async void GetSaleEntity(string path)
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var response = await _apiService.GetEntityAsync<SaleRTO>(path, _variableService.Token,
                    _cancelTokenSource.Token);
                var entity = _mapper.Map<SaleBind>(response);
                SalesCollection.Clear();
                SalesCollection.Add(entity);
                // With one row, TotalSale equals that sale's TotalNet.
                TotalSale = SalesCollection.Sum(x => x.TotalNet);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        private async void LoadOperationTypeCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // The subclass segment is the integer value of OperationSubClass.Sales, so the
                // picker lists only operation types of that subclass.
                var path = $"{_prefix}{_version}/OperationTypes/offset/0/limit/{_variableService.LimitItem}/subclass/{(int)OperationSubClass.Sales}";
                IsBusy = true;
                var operationTypeRTOs = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<OperationTypeBind>>(operationTypeRTOs);
                OperationTypeCollection.Clear();
                OperationTypeCollection.AddRange(collection);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { cancelTokenSource.Dispose(); }
        }
        private async void LoadMoneyCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Currencies are fetched from offset 0 up to LimitItem entries. Tabs 0, 1 and 5
                // need one chosen.
                var path = $"{_prefix}{_version}/Money/offset/0/limit/{_variableService.LimitItem}";
                IsBusy = true;
                var rsponse = await _apiService.GetListAsync<MoneyRTO>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<MoneyBind>>(rsponse);
                MoneyCollection.Clear();
                MoneyCollection.AddRange(collection);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { cancelTokenSource.Dispose(); }
        }
        private async void LoadShopCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // The shop route is built from the inherited _offset and _limit segments, with a
                // literal page size of 100 instead of LimitItem.
                var path = $"{_prefix}{_version}/{_shops}{_offset}/0{_limit}/100";
                IsBusy = true;
                var shops = await _apiService.GetListAsync<ShopRTO>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<ShopBind>>(shops);
                ShopCollection.Clear();
                ShopCollection.AddRange(collection);
                IsBusy = false;
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { cancelTokenSource.Dispose(); }
        }


        /// <summary>
        /// Sets the page title and recomputes NavParameter on every arrival, including returns from
        /// the search and report pages.
        /// </summary>
        public override void OnNavigateToAsync(object? parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
            // Cleared first, so an arrival without a NavigationParameter leaves it null.
            NavParameter = null;

            if (parameter != null && parameter is NavigationParameter navigationParameter)
            {
                NavParameter = navigationParameter;

                // When the received parameter's ObjectModel is itself a NavigationParameter, that
                // inner one is kept. A parameter this page sent out as its pass object and got
                // back this way is restored instead of being replaced by the wrapper.
                if (navigationParameter.ObjectModel != null && navigationParameter.ObjectModel is NavigationParameter navigParameter)
                {
                    NavParameter = navigParameter;
                }
            }
        }

        /// <summary>
        /// Navigates to NavParameter.ViewGoBack, so it requires OnNavigateToAsync to have received
        /// a NavigationParameter. With NavParameter null, this line throws.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }
    }
}
