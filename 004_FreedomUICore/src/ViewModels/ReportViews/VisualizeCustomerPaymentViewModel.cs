/*
 * Drives a report screen that lists customer payments for a date range, filtered by box, shop,
 * operation type, customer account or receipt number, and acts on single payments. On construction
 * it fills the money, shop, box and operation-type lookup lists from the API and downloads receipt
 * logo images when they are not found locally. CalculateCustomerPayments checks the filter for the
 * active tab, builds a route and hands it to GetPaymentCollecCollection, which replaces the result
 * list and recomputes its total. Row commands delete a payment, cancel its receipt number, print
 * its receipt to a chosen printer or preview it in a report document view, and update the bound
 * list to match. The API requests run under the shared _cancelTokenSource field with a timeout and
 * set IsBusy around the call, while customer selection goes through a search view and comes back
 * through a messenger token.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.Models.Bindable;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Helper;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.ReportViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ReportViews
{
    /// <summary>
    /// View model for the customer payment report; it relies on base-class services such as
    /// _apiService, _navigationService, _variableService and _statusNotifyService, plus the route
    /// pieces _prefix, _version, _offset and _limit that every path here starts with or includes.
    /// </summary>
    public class VisualizeCustomerPaymentViewModel : BaseViewModel
    {
        #region RELAYCOMMAND
        /// <summary>
        /// Bound commands; the constructor assigns only the six that have handlers in this class,
        /// so the others stay null unless set from outside.
        /// </summary>
        public ICommand CalculateCommand { get; set; }
        public ICommand CustomerCommand { get; set; }
        public ICommand SelectCommand { get; set; }
        public ICommand DeleteReceiptCommand { get; set; }
        public ICommand CancelReceipNumberCommand { get; set; }
        public ICommand PrintReceiptCommand { get; set; }
        public ICommand VisualizeReceiptCommand { get; set; }
        public ICommand SendByEmailCommand { get; set; }
        #endregion  

        #region GLOBAL VARIABLES    
        /// <summary>
        /// Per-instance GUID used as the messenger token in SearchCustomer, so a customer chosen in
        /// the search view reaches this instance and no other registration using a different token.
        /// </summary>
        private readonly string _customerToken;
        private readonly IPrintDialogService _printDialogService;
        private readonly IPrintImageService _printImageService;
        /// <summary>
        /// Builds the PrintDocument for a receipt from report rows; used both for direct printing
        /// and for the preview screen.
        /// </summary>
        private readonly ISWFCustomerPaymentPrintService _sWFCustomerPaymentPrintService;
        private readonly ICustomerPaymentReport _customerPaymentReport;
        /// <summary>
        /// Literal path segments joined into API routes below; editing one changes every route that
        /// uses it, so they must match what the server expects.
        /// </summary>
        private readonly string _receiptnumber = "receiptnumber";
        private readonly string _box = "box";
        private readonly string _boxes = "boxes";
        private readonly string _shops = "shops";
        private readonly string _shop = "shop";
        private readonly string _datefrom = "datefrom";
        private readonly string _dateto = "dateto";
        private readonly string _operationtype = "operationtype";
        private readonly string _operationtypes = "operationtypes";
        private readonly string _money = "money";
        private readonly string _account = "account";
        private readonly string _receipt = "receipt";
        private readonly string _logos = "logos";
        private readonly string _rpt = "rpt";
        private readonly string _subclass = "subclass";
        private readonly string _customerpayments = "customerpayments";
        private readonly string _cancelReceiptNumber = "cancelreceiptnumber";
        /// <summary>
        /// This segment is sent with its mixed case as written, unlike the other lower-case
        /// segments.
        /// </summary>
        private readonly string _posDocumentId = "posDocumentId";
        #endregion

        //PROPIEDADES
        #region PROPERTIES 
        public int MoneySelectedId
        {
            get { return _moneySectedId; }
            set { SetProperty(ref _moneySectedId, value); }
        }
        /// <summary>
        /// Selection ids (this one and the money, box and operation type ids) use 0 for no
        /// selection; CalculateCustomerPayments rejects a 0 for whichever ids the active tab needs.
        /// </summary>
        public int ShopSelectedId
        {
            get { return _shopSelectedId; }
            set { SetProperty(ref _shopSelectedId, value); }
        }
        public int BoxSelectedId
        {
            get { return _boxSectedId; }
            set { SetProperty(ref _boxSectedId, value); }
        }
        public int OperationTypeSelectedId
        {
            get { return _operationTypeSectedId; }
            set { SetProperty(ref _operationTypeSectedId, value); }
        }
        /// <summary>
        /// Start and end of the search range; both start as the current date, and
        /// CalculateCustomerPayments extends them to the first and last moment of their days before
        /// converting to UTC.
        /// </summary>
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
        /// <summary>
        /// Chooses the filter in CalculateCustomerPayments: 0 box, 1 shop, 2 operation type, 3
        /// customer account, 4 receipt number; any other value builds no request.
        /// </summary>
        public int TabPageIndex
        {
            get
            {
                return _tabPageIndex;
            }
            set
            {
                SetProperty(ref _tabPageIndex, value);
            }
        }
        /// <summary>
        /// Filled only by the messenger callback registered in SearchCustomer; 0 means no customer
        /// picked and blocks the account search on tab 3.
        /// </summary>
        public int CustomerAccountId
        {
            get
            {
                return _customerAccountId;
            }
            set
            {
                SetProperty(ref _customerAccountId, value);
            }
        }
        /// <summary>
        /// Display text for the picked customer, formatted as "(account number) - full name" by the
        /// SearchCustomer callback.
        /// </summary>
        public string CustomerName
        {
            get
            {
                return _customerName;
            }
            set
            {
                SetProperty(ref _customerName, value);
            }
        }
        /// <summary>
        /// Free text the user types; tab 4 extracts a number from it and refuses the search when
        /// nothing non-zero can be extracted.
        /// </summary>
        public string ReceiptNumber
        {
            get
            {
                return _receiptNumber;
            }
            set
            {
                SetProperty(ref _receiptNumber, value);
            }
        }
        /// <summary>
        /// Sum of PayValue over the current result list, recomputed after each search; delete and
        /// cancel do not recompute it.
        /// </summary>
        public decimal TotalSale
        {
            get
            {
                return _totalSale;
            }
            set
            {
                SetProperty(ref _totalSale, value);
            }
        }
        public ObservableCollection<ShopBind> ShopCollection
        {
            get
            {
                return _shopCollection;
            }
            set
            {
                SetProperty(ref _shopCollection, value);
            }
        }
        public ObservableCollection<MoneyBind> MoneyCollection
        {
            get
            {
                return _moneyCollection;
            }
            set
            {
                SetProperty(ref _moneyCollection, value);
            }
        }
        public ObservableCollection<BoxBind> BoxCollection
        {
            get
            {
                return _boxCollection;
            }
            set
            {
                SetProperty(ref _boxCollection, value);
            }
        }
        public ObservableCollection<OperationTypeBind> OperationTypeCollection
        {
            get
            {
                return _operationTypeCollection;
            }
            set
            {
                SetProperty(ref _operationTypeCollection, value);
            }
        }
        /// <summary>
        /// Result grid; its instance is created once in the constructor and later refilled in
        /// place, and items are removed or edited by the row commands.
        /// </summary>
        public ObservableCollection<CustomerPaymentBind> CustomerPaymentCollection
        {
            get { return _customerPaymentCollection; }
            set { SetProperty(ref _customerPaymentCollection, value); }
        }
        #endregion

        #region CONSTRUCTORS
        /// <summary>
        /// The collections are created before the Load methods run, because those methods clear and
        /// add into the existing instances rather than assigning new ones.
        /// </summary>
        public VisualizeCustomerPaymentViewModel(IPrintDialogService printDialogService, 
            IPrintImageService printImageService,
            ISWFCustomerPaymentPrintService sWFCustomerPaymentPrintService,
            ICustomerPaymentReport customerPaymentReport)
        {
            //INFO TITLE PAGE
            PageTitle = new PageTitle(Lang.ViewCustomerPayments, Frontend.FontIcons.MaterialDesignIcons.CashClock);
            _printDialogService = printDialogService;
            _printImageService = printImageService;
            _sWFCustomerPaymentPrintService = sWFCustomerPaymentPrintService;
            _customerPaymentReport = customerPaymentReport;
            //INICIALIZATION PROPIES
            MoneyCollection = new ObservableCollection<MoneyBind>();
            BoxCollection = new ObservableCollection<BoxBind>();
            OperationTypeCollection = new ObservableCollection<OperationTypeBind>();
            CustomerPaymentCollection = new ObservableCollection<CustomerPaymentBind>();
            ShopCollection = new ObservableCollection<ShopBind>();
            //DATE
            Datefrom = DateTime.Now;
            DateTo = DateTime.Now;
            //INITIALIZATION RELAYCOMMAND
            CustomerCommand = new RelayCommand(SearchCustomer);
            CalculateCommand = new RelayCommand(CalculateCustomerPayments);
            DeleteReceiptCommand = new RelayCommand<CustomerPaymentBind>(DeleteReceipt);
            CancelReceipNumberCommand = new RelayCommand<CustomerPaymentBind>(CancelReceiptNumber);
            PrintReceiptCommand = new RelayCommand<CustomerPaymentBind>(PrintReceipt);
            VisualizeReceiptCommand= new RelayCommand<CustomerPaymentBind>(VisualizeReceipt);
            // The token must exist before SearchCustomer can run; it is created once and reused
            // for every customer search from this instance.
            _customerToken= Guid.NewGuid().ToString();
            //LOAD COLLECTIONS
            LoadMoneyCollection();
            LoadShopCollection();
            LoadBoxCollection();
            LoadOperationTypeCollection();
            //INITIALIZEL RECEIP IMAGES
            InitializeReceipImage();
        }

        /// <summary>
        /// Ensures the receipt logo images exist locally: creates the folder, and only when the
        /// expected files are missing fetches the image URLs and downloads them; if the files are
        /// already there, nothing is requested and IsBusy is untouched.
        /// </summary>
        private async void InitializeReceipImage()
        {
            try
            {
                _printImageService.CreateFolderIfNotExist();
                bool fileExist= _printImageService.CheckIfFilesExist();
                if(!fileExist) 
                {
                    IsBusy = true;
                    using CancellationTokenSource cancelTokenSource = _cancelTokenSource = new CancellationTokenSource();
                    // CancelAfter takes milliseconds, so the logo URL request gets a fixed 15
                    // seconds, unlike the other requests, which use GetCancelTokenAfter.
                    _cancelTokenSource.CancelAfter(15000);
                    string path = $"{_prefix}{_version}/{_customerpayments}/{_receipt}/{_logos}";
                    ReceiptLogoRTO? receipt = await _printImageService.GetReceipImagesUrlAsync(path, _variableService.Token, _cancelTokenSource.Token);
                    // A null response skips the downloads, and IsBusy is still cleared below.
                    if (receipt != null)
                    {
                        // All twelve downloads are started before any await, so they run
                        // concurrently, each saved under the name Image1 to Image12 paired with
                        // its URL.
                        var task1=_printImageService.SaveImageFromUrlAsync("Image1", receipt.ImageUrl1);
                        var task2=_printImageService.SaveImageFromUrlAsync("Image2", receipt.ImageUrl2);
                        var task3=_printImageService.SaveImageFromUrlAsync("Image3", receipt.ImageUrl3);
                        var task4=_printImageService.SaveImageFromUrlAsync("Image4", receipt.ImageUrl4);
                        var task5=_printImageService.SaveImageFromUrlAsync("Image5", receipt.ImageUrl5);
                        var task6=_printImageService.SaveImageFromUrlAsync("Image6", receipt.ImageUrl6);
                        var task7=_printImageService.SaveImageFromUrlAsync("Image7", receipt.ImageUrl7);
                        var task8=_printImageService.SaveImageFromUrlAsync("Image8", receipt.ImageUrl8);
                        var task9= _printImageService.SaveImageFromUrlAsync("Image9", receipt.ImageUrl9);
                        var task10= _printImageService.SaveImageFromUrlAsync("Image10", receipt.ImageUrl10);
                        var task11 = _printImageService.SaveImageFromUrlAsync("Image11", receipt.ImageUrl11);
                        var task12 = _printImageService.SaveImageFromUrlAsync("Image12", receipt.ImageUrl12);
                        // Waits for all twelve downloads; awaiting WhenAll rethrows a failure from
                        // any of them, which lands in the catch and shows its message.
                        await Task.WhenAll(task1, task2, task3, task4, task5, task6, task7, task8, task9, task10, task11, task12);
                    }
                    IsBusy = false;
                }
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
        }

        /// <summary>
        /// Fetches the report rows of one payment, builds its receipt PrintDocument and navigates
        /// to ReportDocumentView to show it, passing this view as the one to return to.
        /// </summary>
        private async void VisualizeReceipt(CustomerPaymentBind? customerPayment)
        {
            // The connection is checked first, so with no internet only a warning is shown and no
            // busy state or token is created.
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
                return;
            }
            try
            {
                IsBusy = true;
                _cancelTokenSource= new CancellationTokenSource();
                // Every call below replaces the shared _cancelTokenSource field. The four loads
                // started by the constructor each dispose only the source they created.
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                int posDocumentId = _variableService.PosSetting.PosDocumentId;
                // Example: for a payment with Id 42 the route ends in
                // /customerpayments/42/receipt/rpt after the prefix and version.
                string path = $"{_prefix}{_version}/{_customerpayments}/{customerPayment.Id}/{_receipt}/{_rpt}";
                var customerPayments = await _apiService
                    .GetListAsync<CustomerPaymentRpt>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                // A null result leaves the screen as it is, with no message.
                if(customerPayments != null)
                {
                    // The rows are combined with the current shop rule and sale setting to build
                    // the document; printing is not started here, the document object is handed to
                    // the next view.
                    PrintDocument printDocument= _sWFCustomerPaymentPrintService.PrintReceiptDual(customerPayments.ToList(),
                        _variableService.ShopRuleRTO,
                        _variableService.SaleSettingRTO);
                    // The PrintDocument travels as the passed object together with this view's
                    // NavParameter, and SetViewGoBack names this view so the report view can
                    // return here.
                    _navigationService.HavingParameter(
                        x=>
                        x.SetMaxItemSelect(1)
                        .SetPassObject(printDocument, NavParameter)
                        .SetViewGoBack(typeof( VisualizeCustomerPaymentView))
                        ).Navigate<ReportDocumentView>();
                }
            }
            catch(Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }

        /// <summary>
        /// Prints one payment's receipt straight to a printer chosen in the print dialog; the
        /// fetched receipt number is also written back into the matching row of the grid.
        /// </summary>
        private async void PrintReceipt(CustomerPaymentBind? customerPayment)
        {
            string? printerName= _printDialogService.GetPrinterName();
            // A null or empty printer name ends the command before any request or busy state.
            if(string.IsNullOrEmpty(printerName)) return;
            try
            {
                int posId =_variableService.PosSetting.PosDocumentId;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                IsBusy=true;
                // Example: payment Id 42 with POS document id 3 gives a route ending in
                // /customerpayments/42/receipt/posDocumentId/3; the middle segment is the literal
                // text posDocumentId.
                string path =$"{_prefix}{_version}/{_customerpayments}/{customerPayment.Id}/{_receipt}/{_posDocumentId}/{posId}";
                    var customerPaymentRpts = await _apiService
                    .GetListAsync<CustomerPaymentRpt>(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                CustomerPaymentRpt? customerpaymentnew = customerPaymentRpts.FirstOrDefault();
                // An empty result is turned into an exception so the catch reports it through the
                // message service like any other failure.
                if(customerpaymentnew == null)
                {
                    throw new Exception(Lang.RecordNotFound);
                }
                // Every row with the same Id gets the receipt number the server returned, so the
                // grid shows the number used on the printed receipt.
                foreach(var item in CustomerPaymentCollection)
                {
                    if(item.Id == customerPayment.Id)
                    {
                        item.ReceiptNum = customerpaymentnew.ReceiptNum;
                    }
                }
                PrintDocument printDocument= _sWFCustomerPaymentPrintService.PrintReceiptDual(customerPaymentRpts.ToList(),
                    _variableService.ShopRuleRTO, 
                    _variableService.SaleSettingRTO);
                // Without this assignment PrintDocument would go to the system default printer
                // instead of the one picked in the dialog.
                printDocument.PrinterSettings.PrinterName = printerName ;
                printDocument.Print();
            }
            catch (Exception ex)
            {
                IsBusy = false;
                // Failures here go to the message service with a "PrintReceipt: " prefix, while
                // most other commands use the status notifier.
                _messageService.ShowError("PrintReceipt: "+ex.Message);
            }
            finally { _cancelTokenSource.Dispose(); }
        }
        #endregion

        #region PRIVATE VARIABLE

        private DateTime datefrom;
        private DateTime dateTo;

        private decimal _totalSale;
        private int _boxSectedId;
        private int _customerAccountId;
        private int _moneySectedId;
        private int _operationTypeSectedId;
        private int _tabPageIndex;
        private int _shopSelectedId;

        private ObservableCollection<BoxBind> _boxCollection;
        private ObservableCollection<MoneyBind> _moneyCollection;
        private ObservableCollection<OperationTypeBind> _operationTypeCollection;
        private ObservableCollection<ShopBind> _shopCollection;
        private string _customerName;
        private string _receiptNumber;
        private ObservableCollection<CustomerPaymentBind> _customerPaymentCollection;

        #endregion

        #region METHODS
        /// <summary>
        /// Loads the operation types limited to the customer payment subclass into
        /// OperationTypeCollection, whose selected id is needed for tab 2.
        /// </summary>
        private async void LoadOperationTypeCollection()
        {
            CancellationTokenSource cancelTokenSource = _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Route example shape: /operationtypes, then _offset, a literal 0, _limit and
                // LimitItem, then /subclass/ and the integer value of
                // SubClassOperationType.CustomerPayment.
                string path = $"{_prefix}{_version}/{_operationtypes}{_offset}/0{_limit}/{_variableService.LimitItem}/{_subclass}/{(int)SubClassOperationType.CustomerPayment}";
                IsBusy = true;
                IEnumerable<OperationTypeRTO> operationTypeRTOs = await _apiService
                    .GetListAsync<OperationTypeRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                // AutoMapper converts the transfer objects to bindable items; clearing before
                // adding makes each load replace the previous list rather than append to it.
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
        /// <summary>
        /// Loads the currencies into MoneyCollection; a money id is required on tabs 0, 1 and 2.
        /// </summary>
        private async void LoadMoneyCollection()
        {
            CancellationTokenSource cancelTokenSource = _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Same offset and limit pattern as the other lookups, with a literal 0 after
                // _offset and the configured item limit after _limit.
                string path = $"{_prefix}{_version}/{_money}{_offset}/0{_limit}/{_variableService.LimitItem}";
                IsBusy = true;
                IEnumerable<MoneyRTO> response = await _apiService
                    .GetListAsync<MoneyRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<List<MoneyBind>>(response);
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
        /// <summary>
        /// Loads the shops into ShopCollection for the tab 1 filter.
        /// </summary>
        private async void LoadShopCollection()
        {
            CancellationTokenSource cancelTokenSource = _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Unlike the other lookups, the shop route uses a fixed limit of 100 instead of
                // _variableService.LimitItem.
                string path = $"{_prefix}{_version}/{_shops}{_offset}/0{_limit}/100";
                IsBusy = true;
                IEnumerable<ShopRTO> response = await _apiService
                    .GetListAsync<ShopRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<List<ShopBind>>(response);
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
        /// Loads the boxes into BoxCollection for the tab 0 filter.
        /// </summary>
        private async void LoadBoxCollection()
        {
            CancellationTokenSource cancelTokenSource = _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Only boxes of the current shop, taken from _variableService.ShopRTO.Id, are
                // requested, so that object must be set before this view model is built.
                string path = $"{_prefix}{_version}/{_boxes}/{_shop}/{_variableService.ShopRTO.Id}{_offset}/0{_limit}/{_variableService.LimitItem}";
                IsBusy = true;
                IEnumerable<BoxRTO> response = await _apiService
                    .GetListAsync<BoxRTO>(path, _variableService.Token, _cancelTokenSource.Token);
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
        /// Registers a messenger callback keyed by _customerToken before navigating to the customer
        /// search view, so the selection sent back with that token fills CustomerAccountId and
        /// CustomerName.
        /// </summary>
        private void SearchCustomer()
        {
            WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(
                WeakReferenceMessenger.Default,
                this,
                _customerToken,
                (r, m) =>
                {
                    // Only the first customer of the message is used; an empty message changes
                    // nothing.
                    CustomerAccountBind? customer = m.Value.FirstOrDefault();
                    if (customer != null)
                    {
                        CustomerAccountId = customer.Id;
                        // Example: account number 1001 for a customer named Ana Ruiz gives "(1001)
                        // - Ana Ruiz".
                        CustomerName = $"({customer.AccountNum}) - {customer.CustomerFullName}";
                    }
                });
            // The search is limited to the current money id from _variableService.MoneyRTO and is
            // set to go back once a customer is selected.
            CustomerRequestCondition condition = new()
            {
                GoBackOnSelect = true,
                IsRequest = false,
                MoneyId = _variableService.MoneyRTO.Id,
            };
            // The token passed here must equal the one used in the registration above, or the
            // selected customer never reaches this instance.
            _navigationService.HavingParameter(f => f
                .SetViewGoBack(typeof(VisualizeCustomerPaymentView))
                .SetMessageToken(_customerToken)
                .SetPassObject(NavParameter)
                .SetCondition(condition))
                .Navigate<CustomerAccountSearchView>();
        }
        /// <summary>
        /// Checks the ids the active tab needs, shows a warning and stops at the first missing one,
        /// otherwise builds that tab's route and starts the search.
        /// </summary>
        private void CalculateCustomerPayments()
        {
            // The start date is moved to the first moment of its day and the end date to the last
            // moment of its day, both converted to UTC, then formatted for the URL.
            string datefrom=DatetimeHelper.ToUrlDatetime(DatetimeHelper.SetTimeFirstOfDay(Datefrom).ToUniversalTime());
            string dateTo = DatetimeHelper.ToUrlDatetime(DatetimeHelper.SetTimeEndOfDay(DateTo).ToUniversalTime());
            string path = "";
            switch (TabPageIndex)
            {
                case 0:
                    if (BoxSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.BoxIsInvalid);
                        return;
                    }
                    if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        return;
                    }
                    // Example: box 5 and money 2 give
                    // /customerpayments/box/5/money/2/datefrom/{start}/dateto/{end} after the
                    // prefix and version; the backing fields hold the same values as the checked
                    // properties.
                    path = $"{_prefix}{_version}/{_customerpayments}/{_box}/{_boxSectedId}/{_money}/{_moneySectedId}/{_datefrom}/{datefrom}/{_dateto}/{dateTo}";
                    GetPaymentCollecCollection(path);
                    break;
                case 1:
                    if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        return;
                    }
                    if (ShopSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.ShopIsInvalid);
                        return;
                    }
                    path = $"{_prefix}{_version}/{_customerpayments}/{_shop}/{_shopSelectedId}/{_money}/{_moneySectedId}/{_datefrom}/{datefrom}/{_dateto}/{dateTo}";
                    GetPaymentCollecCollection(path);
                    break;
                case 2:
                    if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        return;
                    }
                    if (OperationTypeSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.OperationTypeIsInvalid);
                        return;
                    }
                    path = $"{_prefix}{_version}/{_customerpayments}/{_operationtype}/{_operationTypeSectedId}/{_money}/{_moneySectedId}/{_datefrom}/{datefrom}/{_dateto}/{dateTo}";
                    GetPaymentCollecCollection(path);
                    break;
                // The customer account search has no money filter, so only the account id and the
                // date range are checked and sent.
                case 3:
                    if (CustomerAccountId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                        return;
                    }
                    path = $"{_prefix}{_version}/{_customerpayments}/{_account}/{_customerAccountId}/{_datefrom}/{datefrom}/{_dateto}/{dateTo}";
                    GetPaymentCollecCollection(path);
                    break;
                case 4:
                    // Both an empty text and text with no non-zero number are rejected with the
                    // same warning.
                    if (string.IsNullOrEmpty(ReceiptNumber)||NumericHelper.ExtractLongFromString(ReceiptNumber) == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.ReceiptLastCreated);
                        return;
                    }
                    // Example: if the extracted number is 1024 the route ends in
                    // /receiptnumber/1024/rto, and the date range is not sent.
                    long borrardigits=NumericHelper.ExtractLongFromString(ReceiptNumber) ;
                    path =$"{_prefix}{_version}/{_customerpayments}/{_receiptnumber}/{borrardigits}/rto";
                    GetPaymentCollecCollection(path);
                    break;
            }
        }

        /// <summary>
        /// Runs the search for a route built by CalculateCustomerPayments, replaces the grid
        /// contents with the mapped results and sets TotalSale to their PayValue sum.
        /// </summary>
        private async void GetPaymentCollecCollection(string path)
        {
            _cancelTokenSource=new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                IEnumerable<CustomerPaymentRTO> response = await _apiService
                    .GetListAsync<CustomerPaymentRTO>(path, _variableService.Token, _cancelTokenSource.Token);
                var collection = _mapper.Map<IEnumerable<CustomerPaymentBind>>(response);
                // The existing collection is refilled rather than replaced, so bindings to it keep
                // working; on failure the catch leaves the previous rows and total in place.
                CustomerPaymentCollection.Clear();
                CustomerPaymentCollection.AddRange(collection);
                // Example: three rows with PayValue 10.00, 25.50 and 4.50 give a TotalSale of
                // 40.00.
                TotalSale = CustomerPaymentCollection.Sum(x => x.PayValue);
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
        /// Deletes one payment on the server after the user confirms, then removes it from the
        /// grid.
        /// </summary>
        private async void DeleteReceipt(CustomerPaymentBind customerPayment)
        {
            if(customerPayment == null) return;
            MessageBoxResult resp = _messageService.ShowConfirmation($"{Lang.ReallyIntendsToDelete}?", Lang.Delete);
            // Any answer other than OK leaves the payment untouched and sends no request.
            if (resp == MessageBoxResult.OK)
            {
                _cancelTokenSource=new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                try
                {
                    string path = $"{_prefix}{_version}/{_customerpayments}/{customerPayment.Id}";
                    IsBusy = true; 
                    var response = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                    IsBusy = false;
                    // A false response ends the command without changing the grid and without a
                    // message.
                    if (!response) return;
                    // The row is looked up by Id in the current collection rather than removed by
                    // reference.
                    CustomerPaymentCollection.Remove(CustomerPaymentCollection.Where(x => x.Id == customerPayment.Id).Single());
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
        /// Cancels the receipt number of one payment on the server after confirmation and clears it
        /// in the grid; a payment with no receipt number is ignored.
        /// </summary>
        private async void CancelReceiptNumber(CustomerPaymentBind customerPayment)
        {
            if(customerPayment.ReceiptNum == null) return;
            MessageBoxResult resp = _messageService.ShowConfirmation($"{Lang.CancelReceiptNumber}?", Lang.Cancel);
            if (resp == MessageBoxResult.OK)
            {
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                try
                {
                    string path = $"{_prefix}{_version}/{_customerpayments}/{customerPayment.Id}/{_cancelReceiptNumber}";
                    IsBusy = true;
                    // The PUT sends an empty string as its body; the route ends with the
                    // cancelreceiptnumber segment after the payment id.
                    var response = await _apiService.PutAsync<string>(path, "", _variableService.Token, _cancelTokenSource.Token);
                    // Once the request completes without throwing, every row with the same Id
                    // loses its receipt number so the grid matches the server.
                    foreach(var item in CustomerPaymentCollection)
                    {
                        if(item.Id == customerPayment.Id)
                        {
                            item.ReceiptNum = null;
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
        #endregion

        #region OVERRIDE METHODS
        /// <summary>
        /// Stores the navigation parameter used later by GoBack and by the navigations that pass it
        /// on, and sets the page title in the top bar.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
            // The parameter is reset first so a navigation without one does not keep the previous
            // value.
            NavParameter = null;
            if (parameter is NavigationParameter argument)
            {
                NavParameter = argument;
                // When the received parameter carries another NavigationParameter in ObjectModel,
                // the inner one is kept, so one level of wrapping is removed.
                if (argument.ObjectModel is NavigationParameter argument2)
                {
                    NavParameter = argument2;
                }
            }
        }
        /// <summary>
        /// Returns to the view stored in NavParameter.ViewGoBack without a parameter, so it depends
        /// on OnNavigateToAsync having stored a parameter that names that view.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack, null);
        }
        #endregion
    }
}
