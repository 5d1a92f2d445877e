/*
 * Lists loan sales fetched from a web API by one of five criteria picked through TabPageIndex:
 * box, operation type with shop, customer account, internal control number or person. The
 * constructor starts four unawaited loads that fill the pick lists. CalculateSales checks the
 * active tab's selections, builds a path from the segment constants and passes it to
 * GetSaleCollection or GetSaleEntity, which refill SalesCollection and recompute TotalSale.
 * Customer and person pickers register a message handler under a per-instance token, then navigate
 * to a search view that carries that token. Rows can be deleted on the server or printed through a
 * report view.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.ReportViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Linq;
using System.Net.Http;
using System.Text.Json;
using System.Threading;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ReportViews;

/// <summary>
/// Every async method here stores its own CancellationTokenSource in the base-class field
/// _cancelTokenSource and toggles the base-class IsBusy flag. Requests are not awaited by their
/// callers, so the field always points at whichever request started last.
/// </summary>
public class VisualizeSaleLoanViewModel : BaseViewModel
{
    private DateTime datefrom;
    private DateTime dateTo;
    /// <summary>
    /// Sum of TotalNet over the rows currently in SalesCollection, recomputed after each successful
    /// query.
    /// </summary>
    private decimal _totalSale;
    private int _boxSectedId;
    private int _customerAccountId;
    private int _moneySectedId;
    private int _operationTypeSectedId;
    /// <summary>
    /// Chooses the query CalculateSales builds: 0 box, 1 operation type with shop, 2 customer
    /// account, 3 internal control number, 4 person. Any other value makes CalculateSales send
    /// nothing and show nothing.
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
    /// Random GUID made once per instance and used as the messenger channel key, so the selection
    /// sent back by the customer search view reaches only this instance's handler.
    /// </summary>
    private readonly string _customerToken;
    private string _customerName;
    private string _internalNumber;
    private string _invoiceNumber;
    /// <summary>
    /// Same role as _customerToken, for replies from the person search view.
    /// </summary>
    public string _personToken;
    private int _personId;
    private string _personName;
    private ObservableCollection<ShopBind> _shopCollection;
    private int _shopSelectedId;

    /// <summary>
    /// Path segment names joined with slashes into API routes; changing one changes the route of
    /// every request that uses it.
    /// </summary>
    private readonly string _sales = "sales";
    private readonly string _saleloan = "saleloan";
    private readonly string _box = "box";
    private readonly string _boxes = "boxes";
    private readonly string _shops = "shops";
    private readonly string _shop = "shop";
    private readonly string _datefrom = "datefrom";
    private readonly string _dateto = "dateto";
    private readonly string _operationtype = "operationtype";
    private readonly string _operationtypes = "operationTypes";
    private readonly string _money = "money";
    private readonly string _customeraccount = "customeraccount";
    private readonly string _report = "report";
    private readonly string _invoice = "invoice";
    private readonly string _internalControl = "internalControl";
    private readonly string _person = "person";
    private readonly string _subclass = "subclass";
    private readonly string _serial = "serial";

    public VisualizeSaleLoanViewModel(IPrintDialogService printDialogService,
                                     ISWFSalePrintService sWFSalePrintService,
                                     ISaleReport saleReport)
    {
        // PageTitle is handed to the top bar each time OnNavigateToAsync runs.
        PageTitle = new(Lang.ViewCustomerLoans, MaterialDesignIcons.AccountFileTextOutline);
        _printDialogService = printDialogService;
        _sWFSalePrintService = sWFSalePrintService;
        _saleReport = saleReport;
        // The loads below clear and refill these same instances rather than assigning new ones, so
        // view bindings to them keep working.
        MoneyCollection = [];
        BoxCollection = [];
        OperationTypeCollection = [];
        SalesCollection = [];
        ShopCollection = [];
        // Both dates start at the current moment; CalculateSales applies SetTimeFirstOfDay and
        // SetTimeEndOfDay, so the default query range is today.
        Datefrom = DateTime.Now;
        DateTo = DateTime.Now;

        CustomerCommand = new RelayCommand(SearchCustomer);
        PersonCommand = new RelayCommand(SearchPerson);
        CalculateCommand = new RelayCommand(CalculateSales);
        SelectCommand = new RelayCommand<SaleBind>(SelecteItem);
        DeleteInvoiceCommand = new RelayCommand<SaleBind>(DeleteSale);
        PrintInternalControlDualCommand = new RelayCommand<SaleBind>(PrintInternalControlDual);

        _customerToken = Guid.NewGuid().ToString();
        _personToken = Guid.NewGuid().ToString();

        // These four loads start without being awaited and share the single _cancelTokenSource
        // field, but each load disposes only the source it created.
        LoadMoneyCollection();
        LoadShopCollection();
        LoadBoxCollection();
        LoadOperationTypeCollection();
    }

    #region Comando
    public ICommand CalculateCommand { get; set; }
    public ICommand CustomerCommand { get; set; }
    public ICommand PersonCommand { get; set; }
    public ICommand SelectCommand { get; set; }
    public ICommand DeleteInvoiceCommand { get; set; }
    public ICommand PrintInternalControlDualCommand { get; set; }
    #endregion

    #region Properties

    /// <summary>
    /// Zero means no money is picked. CalculateSales rejects zero on tabs 0 and 1, rejects anything
    /// below 1 on tab 4, and ignores money on tabs 2 and 3.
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
    public string PersonName { get => _personName; set => SetProperty(ref _personName, value); }
    public string CustomerName { get => _customerName; set => SetProperty(ref _customerName, value); }
    public string InternalNumber { get => _internalNumber; set => SetProperty(ref _internalNumber, value); }
    public string InvoiceNumber { get => _invoiceNumber; set => SetProperty(ref _invoiceNumber, value); }
    public ObservableCollection<ShopBind> ShopCollection { get => _shopCollection; set => SetProperty(ref _shopCollection, value); }
    public ObservableCollection<MoneyBind> MoneyCollection { get => _moneyCollection; set => SetProperty(ref _moneyCollection, value); }
    public ObservableCollection<BoxBind> BoxCollection { get => _boxCollection; set => SetProperty(ref _boxCollection, value); }
    public ObservableCollection<OperationTypeBind> OperationTypeCollection { get => _operationTypeCollection; set => SetProperty(ref _operationTypeCollection, value); }
    public ObservableCollection<SaleBind> SalesCollection { get => _salesCollection; set => SetProperty(ref _salesCollection, value); }
    public decimal TotalSale { get => _totalSale; set => SetProperty(ref _totalSale, value); }
    #endregion

    #region funcion

    /// <summary>
    /// The reply handler is registered before navigating, so the selection sent back under
    /// _customerToken has a listener. Only the first item of the reply is used; an empty reply
    /// leaves the current customer unchanged.
    /// </summary>
    private void SearchCustomer()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this, _customerToken, (r, m) =>
        {
            var customerBind = m.Value.FirstOrDefault();
            if (customerBind != null)
            {
                CustomerAccountId = customerBind.Id;
                // Example: AccountNum 1001 gives "(1001) - " followed by the full name.
                // CustomerAccountId, not this text, is what tab 2 sends.
                CustomerName = $"({customerBind.AccountNum}) - {customerBind.CustomerFullName}";
            }
        });

        // The search is restricted to the money of the variable service's MoneyRTO, not to
        // MoneySelectedId.
        var condition = new CustomerRequestCondition
        {
            GoBackOnSelect = true,
            IsRequest = false,
            MoneyId = _variableService.MoneyRTO.Id
        };

        // The search view gets this view as its go-back target and NavParameter as its passed
        // object, so the navigation context can travel out and back.
        _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(VisualizeSaleLoanView))
                                                .SetMessageToken(_customerToken)
                                                .SetPassObject(NavParameter)
                                                .SetCondition<CustomerRequestCondition>(condition))
                         .Navigate<CustomerAccountSearchView>();
    }

    /// <summary>
    /// Follows the same register-then-navigate pattern as SearchCustomer, under _personToken. The
    /// handler sets PersonName and PersonId together, and tab 4 requires both.
    /// </summary>
    private void SearchPerson()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PersonBind>, string>(WeakReferenceMessenger.Default, this, _personToken, (r, m) =>
        {
            var customerBind = m.Value.FirstOrDefault();
            if (customerBind != null)
            {
                PersonName = customerBind.FullName + " - (" + customerBind.CardId + ")";
                PersonId = customerBind.Id;
            }
        });

        _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(VisualizeSaleLoanView))
                                                .SetMessageToken(_personToken)
                                                .SetPassObject(NavParameter)
                                                .SetCondition(false))
                         .Navigate<PersonSearchView>();
    }

    /// <summary>
    /// Validates the selections the active tab needs. On the first missing one it shows a warning
    /// and sends no request; each break inside a check leaves the whole switch, not just the if.
    /// </summary>
    private void CalculateSales()
    {
        // Each bound is adjusted in local time, converted to UTC with ToUniversalTime, then
        // formatted for the URL, so the server receives UTC bounds.
        string dFrom = Datefrom.SetTimeFirstOfDay().ToUniversalTime().ToUrlDatetime();
        string dTo = DateTo.SetTimeEndOfDay().ToUniversalTime().ToUrlDatetime();

        switch (TabPageIndex)
        {
            // by box
            case 0:
                if (BoxSelectedId == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.BoxIsInvalid);
                    break;
                }
                if (MoneySelectedId == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                    break;
                }
                // Example: box 5 and money 2 give
                // {prefix}{version}/saleloan/box/5/money/2/datefrom/{dFrom}/dateto/{dTo}. The
                // backing fields used here hold the same values as the properties checked above.
                string pathbox = $"{_prefix}{_version}/{_saleloan}/{_box}/{_boxSectedId}/{_money}/{_moneySectedId}/{_datefrom}/{dFrom}/{_dateto}/{dTo}";
                GetSaleCollection(pathbox);
                break;
            case 1:
                if (OperationTypeSelectedId == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.OperationTypeIsInvalid);
                    break;
                }
                if (MoneySelectedId == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                    break;
                }
                // The shop is required only on this tab; the other tabs do not send
                // ShopSelectedId.
                if (ShopSelectedId == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.ShopIsInvalid);
                    break;
                }

                // Segment order is operation type, shop, money, then the date range; the server
                // route reads them in this order.
                string pathOperationType = $"{_prefix}{_version}/{_saleloan}/{_operationtype}/{_operationTypeSectedId}/{_shop}/{ShopSelectedId}/{_money}/{_moneySectedId}/{_datefrom}/{dFrom}/{_dateto}/{dTo}";
                GetSaleCollection(pathOperationType);
                break;
            case 2:
                if (CustomerAccountId == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                    break;
                }
                // The customer tab filters only by account and dates, so the money, box and shop
                // selections have no effect here.
                string pathCustumer = $"{_prefix}{_version}/{_saleloan}/{_customeraccount}/{CustomerAccountId}/{_datefrom}/{dFrom}/{_dateto}/{dTo}";
                GetSaleCollection(pathCustumer);
                break;

            case 3:
                // InternalNumber is free text; ExtractLongFromString pulls the number out of it,
                // and a result of zero counts as invalid. This tab sends no date range.
                if (string.IsNullOrEmpty(InternalNumber) || InternalNumber.ExtractLongFromString() == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.InternalControlIsInvalid);
                    break;
                }
                string pathInternalNumber = $"{_prefix}{_version}/{_saleloan}/{_report}/{_internalControl}/{InternalNumber.ExtractLongFromString()}";
                // This internal-control route returns a single sale, so GetSaleEntity is called
                // instead of the list loader.
                GetSaleEntity(pathInternalNumber);
                break;
            case 4:
                if (string.IsNullOrEmpty(PersonName) || PersonId == 0)
                {
                    _statusNotifyService.ShowWarning(Lang.PersonIdIsInvalid);
                    break;
                }
                // The check is "< 1" rather than "== 0", so negative ids are rejected too.
                if (MoneySelectedId < 1)
                {
                    _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                    break;
                }
                string pathPersonId = $"{_prefix}{_version}/{_saleloan}/{_person}/{PersonId}/{_money}/{_moneySectedId}/{_datefrom}/{dFrom}/{_dateto}/{dTo}";
                GetSaleCollection(pathPersonId);
                break;

        }
    }


    /// <summary>
    /// Fetches the report rows for the sale's SerialId and builds a print document for the default
    /// installed printer from them, the shop rule and the sale settings. It then opens that
    /// document in ReportDocumentView. Without an internet connection it only shows a warning and
    /// makes no request.
    /// </summary>
    private async void PrintInternalControlDual(SaleBind saleBind)
    {

        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        var cts = new CancellationTokenSource();
        try
        {
            IsBusy = true;
            // cts is also kept in a local variable, so finally disposes this request's source even
            // after another method has overwritten _cancelTokenSource.
            _cancelTokenSource = cts;
            // The timeout comes from GetCancelTokenAfter. Any exception raised when the cancelled
            // call ends goes to the catch, which shows its message.
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            var posDocumentId = _variableService.PosSetting.PosDocumentId;
            string path = $"{_prefix}{_version}/{_saleloan}/{_serial}/{saleBind.SerialId}";
            var saleRPTs = await _apiService.GetListAsync<SaleLoanRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            // IsBusy clears as soon as the data arrives, before the document is built and shown.
            IsBusy = false;

            // A null result ends the method with no message and no navigation.
            if (saleRPTs != null)
            {
                string printerName = _printDialogService.GetDefaultInstalledPrinterName();
                PrintDocument printDocument = _sWFSalePrintService.SaleLoanInfoDual(printerName, saleRPTs, _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);
                // The document and NavParameter are both passed, so the report view gets the
                // document and can return here with the same navigation context.
                _navigationService.HavingParameter(x => x.SetMaxItemSelect(1)
                                                         .SetPassObject(printDocument, NavParameter)
                                                         .SetViewGoBack(typeof(VisualizeSaleLoanView)))
                                  .Navigate<ReportDocumentView>();
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cts.Dispose();
        }
    }


    /// <summary>
    /// Asks for confirmation first. Any answer other than OK leaves the sale untouched and sends no
    /// request.
    /// </summary>
    async void DeleteSale(SaleBind saleBind)
    {
        if (saleBind is null) return;

        var resp = _messageService.ShowConfirmation(Lang.ReallyIntendsToDelete + "?", Lang.Delete);
        if (resp == MessageBoxResult.OK)
        {
            var cts = new CancellationTokenSource();
            _cancelTokenSource = cts;
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            try
            {
                // Deletes through the sales route by the row's Id, not through the saleloan routes
                // used for the queries.
                var path = $"{_prefix}{_version}/{_sales}/{saleBind.Id}";
                IsBusy = true;
                // The row is removed only when the server reports the delete as done.
                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                if (!isSuccess)
                {
                    IsBusy = false;
                    return;
                }
                // Single requires exactly one row with that Id in SalesCollection; with none or
                // several it throws, and the catch shows the error.
                SalesCollection.Remove(SalesCollection.Where(x => x.Id == saleBind.Id).Single());
                IsBusy = false;
                _statusNotifyService.ShowSuccess(Lang.UpdateSuccessful);
            }
            catch (Exception ex)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(ex.Message);
            }
            finally
            {
                cts.Dispose();
            }

        }
    }

    void SelecteItem(SaleBind sale)
    {
        if (sale is null) return;
    }

    /// <summary>
    /// Loads up to 1000 boxes, starting at offset 0, for the shop set in the variable service's
    /// ShopRTO. The result is mapped to BoxBind for the tab 0 picker.
    /// </summary>
    async void LoadBoxCollection()
    {
        var cts = new CancellationTokenSource();
        _cancelTokenSource = cts;
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            var shopid = _variableService.ShopRTO.Id;
            var limit = 1000;
            var path = $"{_prefix}{_version}/{_boxes}/{_shop}/{shopid}{_offset}/0{_limit}/{limit}";
            IsBusy = true;
            var response = await _apiService.GetListAsync<BoxRTO>(path, _variableService.Token, _cancelTokenSource.Token);
            var collection = _mapper.Map<List<BoxBind>>(response);
            // Clearing happens only after a successful fetch and map, so a failed load keeps the
            // previous items.
            BoxCollection.Clear();
            BoxCollection.AddRange(collection);
            IsBusy = false;
        }
        catch (Exception ex)
        {
            // Like the query methods, this catch clears IsBusy.
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cts.Dispose();
        }
    }

    /// <summary>
    /// Used by tabs 0, 1, 2 and 4. It fetches the sale list at the given path, maps it to SaleBind,
    /// replaces the contents of SalesCollection, and then sets TotalSale.
    /// </summary>
    async void GetSaleCollection(string path)
    {
        var cts = new CancellationTokenSource();
        _cancelTokenSource = cts;
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;
            var response = await _apiService.GetListAsync<SaleRTO>(path, _variableService.Token, _cancelTokenSource.Token);
            var collection = _mapper.Map<IEnumerable<SaleBind>>(response);

            SalesCollection.Clear();
            SalesCollection.AddRange(collection);
           

            // Example: rows with TotalNet 100.50 and 49.50 give a TotalSale of 150.00; an empty
            // result gives 0.
            TotalSale = SalesCollection.Sum(x => x.TotalNet);

            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cts.Dispose();
        }
    }

    /// <summary>
    /// Used by tab 3. It fetches one sale and shows it as the only row, so TotalSale equals that
    /// sale's TotalNet.
    /// </summary>
    async void GetSaleEntity(string path)
    {
        var cts = new CancellationTokenSource();
        _cancelTokenSource = cts;
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;
            var response = await _apiService.GetEntityAsync<SaleRTO>(path, _variableService.Token, _cancelTokenSource.Token);
            var entity = _mapper.Map<SaleBind>(response);
            SalesCollection.Clear();
            SalesCollection.Add(entity);

            TotalSale = SalesCollection.Sum(x => x.TotalNet);
            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cts.Dispose();
        }
    }

    /// <summary>
    /// Loads up to 1000 operation types, starting at offset 0, with a fixed subclass segment in the
    /// path, to fill the tab 1 picker.
    /// </summary>
    async void LoadOperationTypeCollection()
    {
        var cts = new CancellationTokenSource();
        _cancelTokenSource = cts;
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            int limit = 1000;
            // The subclass value is part of the literal path and does not depend on any selection
            // on the screen.
            var path = $"{_prefix}{_version}/{_operationtypes}{_offset}/0{_limit}/{limit}/{_subclass}/23";
            IsBusy = true;
            var operationTypeRTOs = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, _cancelTokenSource.Token);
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
        finally
        {
            cts.Dispose();
        }
    }

    /// <summary>
    /// Fills the money picker that tabs 0, 1 and 4 validate. The path writes its Money, offset and
    /// limit segments as literals, and the page size comes from LimitItem in the variable service.
    /// </summary>
    async void LoadMoneyCollection()
    {
        var cts = new CancellationTokenSource();
        _cancelTokenSource = cts;
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            var path = $"{_prefix}{_version}/Money/offset/0/limit/{_variableService.LimitItem}";
            IsBusy = true;
            var response = await _apiService.GetListAsync<MoneyRTO>(path, _variableService.Token, _cancelTokenSource.Token);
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
        finally
        {
            cts.Dispose();
        }

    }

    /// <summary>
    /// Loads at most 100 shops, starting at offset 0, for the shop picker that tab 1 requires.
    /// </summary>
    async void LoadShopCollection()
    {
        var cts = new CancellationTokenSource();
        _cancelTokenSource = cts;
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            var path = $"{_prefix}{_version}/{_shops}{_offset}/0{_limit}/{100}";
            IsBusy = true;
            var shops = await _apiService.GetListAsync<ShopRTO>(path, _variableService.Token, _cancelTokenSource.Token);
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
        finally
        {
            cts.Dispose();
        }
    }
    #endregion

    #region navegacion
    /// <summary>
    /// NavParameter is reset on every arrival, so a context from an earlier visit never carries
    /// over. A NavigationParameter argument is kept, and if its ObjectModel is itself a
    /// NavigationParameter, that inner one replaces it. This lets the context passed out through
    /// SetPassObject come back.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);

        NavParameter = null;

        if (parameter is NavigationParameter navigationParameter)
        {
            NavParameter = navigationParameter; // guardo el objeto de navegacion
            if (navigationParameter.ObjectModel is NavigationParameter navParameter)
            {
                NavParameter = navParameter;
            }
        }

    }

    /// <summary>
    /// Returns to the view named by NavParameter.ViewGoBack, so this relies on OnNavigateToAsync
    /// having stored a parameter.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        _navigationService.Navigate(NavParameter.ViewGoBack, null);
    }
    #endregion
}
