/*
 * Drives an order-entry screen. The cashier fills a grid of blank line rows, either by typing a
 * product code or by picking from a product search, and the view model keeps running totals,
 * handles customer and currency selection, and posts the order to a server as a pre-sale. On
 * construction it builds the order header from session values, seeds 200 blank rows, and starts
 * fetching the sale setting; that setting's default customer and cash operation type later reset
 * the order. Searches, settings and follow-up lists run in other views and reply over per-instance
 * messenger tokens, and each reply handler is registered just before navigating. An order can be
 * parked locally as JSON through the repository and restored later, and a posted pre-sale can be
 * printed by its serial.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Core.AdvancedMethod;
using Freedom.Core.Enums;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.BindableSqlite;
using System.Windows.Controls;
using System.Windows.Input;
using Freedom.Utility;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Enums;
using Freedom.UICore.Helper;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.Models.GeneralPurpose;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.InfoBarViews;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.SearchViews;
using System.Drawing.Printing;
using System.Text.Json;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;


namespace Freedom.UICore.ViewModels.ProcessViews;

/// <summary>
/// The shared services used here but not declared here (_apiService, _variableService,
/// _navigationService, _modalNavigationService, _keysService, _statusNotifyService,
/// _networkService, _cancelTokenSource, _prefix, _version, IsBusy) come from BaseViewModel.
/// </summary>
public class SaleOrderViewModel : BaseViewModel
{
    #region Endpoints
    /// <summary>
    /// Path segments for API routes, each placed after _prefix and _version; for example, a product
    /// lookup builds {prefix}{version}/products/item/code/{code}/pricelevel/{level}.
    /// </summary>
    private readonly string _products = "products";
    private readonly string _presale = "presale";
    #endregion

    #region private readonly Strings
    /// <summary>
    /// Further route segments used by GetProductByCode, GetDefaultCustomer, GetMoneyAsync,
    /// PrintInternalControl and GetOperationType.
    /// </summary>
    private readonly string _code = "code";
    private readonly string _pricelevel = "pricelevel";
    private readonly string _item = "item";
    private readonly string _salesetting = "salesetting";
    private readonly string _money = "money";
    private readonly string _rto = "rto";
    private readonly string _shop = "shop";
    private readonly string _serial = "serial";
    private readonly string _operationTypes = "OperationTypes";
    #endregion

    #region private readonly Services
    /// <summary>
    /// Local store for parked orders: StopSaleOrder inserts into it and FollowSaleOrder deletes the
    /// entry it restores.
    /// </summary>
    private readonly ISaleOrderRepository _saleOrderRepository;
    private readonly IComponentNavigationService _componentNavigationService;
    private readonly ISWFPreSalePrintService _sWFPreSalePrintService;
    #endregion

    #region private readonly Strings
    /// <summary>
    /// Each token names one messenger channel: the view navigated to with a token replies on it,
    /// and the handler registered for that token receives the reply. They are fresh Guids per
    /// instance, so two instances of this view model use separate channels.
    /// </summary>
    private string _productToken = Guid.NewGuid().ToString();
    private string _customerToken = Guid.NewGuid().ToString();
    private string _settingToken = Guid.NewGuid().ToString();
    private string _followToken = Guid.NewGuid().ToString();
    private string _finishToken = Guid.NewGuid().ToString();
    private string _printToken = Guid.NewGuid().ToString();
    #endregion

    #region Bool
    /// <summary>
    /// True from DataGrid_BeginningEdit until DataGrid_CellEditEnding; PreviewKeyDown uses it to
    /// decide whether Enter acts like Tab or advances within the edited row.
    /// </summary>
    private bool _isCellEditing = false;

    /// <summary>
    /// Display column and row of the cell under edit, recorded in DataGrid_BeginningEdit; both stay
    /// -1 until the first edit.
    /// </summary>
    private int _columnIndex = -1;
    private int _rowIndex = -1;

    /// <summary>
    /// Price level passed to the product-by-code lookup; nothing in this class changes it from 1.
    /// </summary>
    private int _pricelevelvalue = 1;

    #endregion

    #region Fields
    private decimal _totalNet;
    private ObservableCollectionPlus<SaleItemBind> _saleOrdersCollection;
    private SaleOrderBind _saleOrderBind;
    private CustomerAccountBind _customerAccountBind;

    #endregion

    #region Ctor.
    /// <summary>
    /// Order matters here: SaleOrderBind must exist before GetDefaultCustomer writes customer
    /// fields into it, and the collection must exist before AddInitialRows fills it.
    /// </summary>
    public SaleOrderViewModel(
        ISaleOrderRepository saleOrderRepository,
        IComponentNavigationService componentNavigationService,
        ISWFPreSalePrintService sWFPreSalePrintService)
    {
        PageTitle = new(Lang.SalesOrder, MaterialDesignIcons.NoteEditOutline);

        /***** Icommand properties *****/
        AddRowCommand = new RelayCommand(AddRow);
        CancelCommand = new RelayCommand(CancelPreSale);
        SearchProductCommand = new RelayCommand(SearchProduct);
        CustomerCommand = new RelayCommand(CustomerSearch);
        SaveCommand = new RelayCommand(FinalizeSaleOrder);
        SettingCommand = new RelayCommand(Setting);
        // The row to delete arrives as the command parameter.
        DeleteRowCommand = new RelayCommand<SaleItemBind>(DeleteRow);
        StopSaleOrderCommand = new RelayCommand(StopSaleOrder);
        FollowSaleOrderCommand = new RelayCommand(FollowSaleOrder);
        DataGridKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(DataGridKeyEventArgs);


        /***** Collections *****/
        SaleOrdersCollection = new ObservableCollectionPlus<SaleItemBind>();

        /***** Services *****/
        _saleOrderRepository = saleOrderRepository;
        _componentNavigationService = componentNavigationService;
        _sWFPreSalePrintService = sWFPreSalePrintService;

        /***** Models *****/
        CustomerAccountBind = new CustomerAccountBind();

        /***** Initialize bindables *****/
        InitializePreSaleBind();

        /***** Initial Rows *****/
        AddInitialRows();

        // Started without awaiting, so the constructor continues while the sale-setting request is
        // pending, and the default customer fields fill in once it completes.
        GetDefaultCustomer();

        /***** Event handler to calculate *****/
        SaleOrdersCollection.CollectionChanged += SaleOrderCollection_CollectionChanged;
        // Removals and changes to item properties both lead to SumSaleOrders through these two
        // handlers.
        SaleOrdersCollection.ItemChanged += SaleOrderCollection_ItemChanged;

        // Function keys sent to this view model arrive in KeysService_PressKey; OnNavigateToAsync
        // and several reply handlers call SetViewType so that this view takes the keys back.
        _keysService.Subscribe<SaleOrderViewModel>(KeysService_PressKey);
    }

    #endregion

    #region Public ICommands
    public ICommand AddRowCommand { get; private set; }
    public ICommand SearchProductCommand { get; private set; }
    public ICommand OfferCommandCommand { get; private set; }
    public ICommand SettingCommand { get; private set; }
    public ICommand CustomerCommand { get; private set; }
    public ICommand StopSaleOrderCommand { get; private set; }
    public ICommand FollowSaleOrderCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }
    public ICommand NotSuppliedCommand { get; private set; }
    public ICommand ViewOrderCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }
    public ICommand DeleteRowCommand { get; private set; }
    /// <summary>
    /// Has a public setter and is not assigned in this class; most callers here invoke it with ?.
    /// so a null value is skipped, but ClearSaleOrders calls it directly.
    /// </summary>
    public ICommand SelectFreeCellCommand { get; set; }
    public ICommand DataGridKeyEventArgsCommand { get; private set; }

    #endregion

    #region Public Properties

    /// <summary>
    /// Assigned from outside; DataGridKeyEventArgs reads RowIndex from it to index
    /// SaleOrdersCollection.
    /// </summary>
    public CellInfo CellInfo { get; set; }
    public ObservableCollectionPlus<SaleItemBind> SaleOrdersCollection
    {

        get => _saleOrdersCollection;
        set => SetProperty(ref _saleOrdersCollection, value);
    }

    public SaleOrderBind SaleOrderBind
    {
        get => _saleOrderBind;
        set => SetProperty(ref _saleOrderBind, value);
    }

    public CustomerAccountBind CustomerAccountBind
    {
        get => _customerAccountBind;
        set => SetProperty(ref _customerAccountBind, value);
    }
    /// <summary>
    /// Assigned from outside; the print-menu reply handler clears its Content once the menu
    /// answers.
    /// </summary>
    public ContentControl InfoBarTopContentControl { get; set; }

    // this only to view value on sale-setting form
    public Utility.Models.EntityRTO.SaleSettingRTO SaleSettingRTO { get; set; }

    #endregion

    #region Methods

    /// <summary>
    /// With at least one populated line, shows the order as a pre-sale summary. Its confirmation
    /// posts the pre-sale; only a successful post clears the grid and offers the print menu.
    /// </summary>
    private void FinalizeSaleOrder()
    {
        // If no line is populated there is nothing to post, so the summary screen is not opened.
        if (!SaleOrdersCollection.Any(x => x.IsPopulate)) return;

        // m.Value is the summary view's confirmation; a false reply leaves the grid untouched so
        // editing can continue.
        WeakMessengerPlus.RegisterPlus<SingleSendMessage, string>(WeakReferenceMessenger.Default, this,
        _finishToken, async (r, m) =>
        {
            if (!m.Value) return;

            // The DTO is built only after confirmation, from the order as it stands at that
            // moment; its SerialId is kept so the same pre-sale can be printed afterwards.
            PreSaleDto preSaleDto = CreatePreSaleDto();
            if (await SavePreSale(preSaleDto))
            {
                // Clearing only after a successful post keeps the lines in the grid when the post
                // fails, so it can be tried again.
                ClearSaleOrders();
                _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
                // The delay lets the success notice show before the print menu.
                await Task.Delay(500);
                ShowPrintMenu(preSaleDto.SerialId);
            }
        });

        // The summary view gets a PreSaleBind snapshot, goes back to SaleOrderView, and replies on
        // _finishToken.
        _navigationService
            .HavingParameter(x => x
            .SetViewGoBack(typeof(SaleOrderView))
            .SetMessageToken(_finishToken)
            .SetPassObject(CreatePreSaleBind())
            )
            .Navigate<PreSaleFinishView>();
    }

    /// <summary>
    /// The order as the summary screen shows it.
    /// </summary>
    private PreSaleBind CreatePreSaleBind() => new()
    {
        PresaleDate = DateTime.Now,
        CustomerName = SaleOrderBind.CustomerName,
        CustomerRuc = SaleOrderBind.CustomerRuc,
        CustomerAddress = SaleOrderBind.CustomerAddress,
        CustomerPhone = SaleOrderBind.CustomerPhone,
        CustomerAccount = SaleOrderBind.CustomerAccount,
        OperationTypeId = SaleOrderBind.OperationTypeId,
        OperationTypeName = SaleOrderBind.OperationTypeName,
        MoneyName = SaleOrderBind.MoneyName,
        TotalGross = SaleOrderBind.TotalGross,
        TotalDiscount = SaleOrderBind.TotalDiscount,
        TotalNet = SaleOrderBind.TotalNet,
        ShopName = SaleOrderBind.ShopName,
        BoxName = _variableService.BoxRTO.Name,
        UserName = SaleOrderBind.UserName,
    };

    /// <summary>
    /// The pre-sale posted to the server, with the populated lines only. Date is UTC, and the
    /// serial is a new Guid per call; the print step finds the pre-sale by it.
    /// </summary>
    private PreSaleDto CreatePreSaleDto() => new()
    {
        Id = 0,
        TenantId = _variableService.CompanyRTO.Id,
        ShopId = SaleOrderBind.ShopId,
        BoxId = SaleOrderBind.BoxId,
        MoneyId = SaleOrderBind.MoneyId,
        Exchange = SaleOrderBind.Exchange,
        EmployeeId = SaleOrderBind.EmployeeId,
        OperationTypeId = SaleOrderBind.OperationTypeId,
        CustomerAccountId = SaleOrderBind.CustomerAccountId,
        CustomerId = SaleOrderBind.CustomerId,
        PresaleDate = DateTime.UtcNow,
        DeliveryDate = SaleOrderBind.DeliveryDate,
        SerialId = Guid.NewGuid(),
        UserId = _variableService.UserRTO.Id,
        Status = true,
        TotalCost = SaleOrderBind.TotalCost,
        TotalDiscount = SaleOrderBind.TotalDiscount,
        TotalGross = SaleOrderBind.TotalGross,
        TotalNet = SaleOrderBind.TotalNet,
        TotalTax = SaleOrderBind.TotalTax,
        PreSaleDetailsDtos = [.. SaleOrdersCollection
            .Where(x => x.IsPopulate)
            .Select(x => new PreSaleDetailDto
            {
                ProductId = x.ProductId,
                Quantity = x.Quantity,
                CostPrice = x.CostPrice,
                GrossPrice = x.SalePrice,
                Discount = x.Discount,
                DiscountRate = x.DiscountPercent,
                NetPrice = x.SalePrice - x.Discount,
                TaxRate = x.TaxRate,
                TaxValue = x.TaxIvaValue,
            })],
    };

    /// <summary>
    /// Posts the pre-sale to the pre-sale root. Returns false when offline or on any error, after
    /// notifying the user.
    /// </summary>
    private async Task<bool> SavePreSale(PreSaleDto preSaleDto)
    {
        // The offline check runs before any request, so no token source is created in that case.
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return false;
        }

        try
        {
            // A new token source is made for each call and cancelled after the configured timeout;
            // the finally block disposes it whether the post succeeds or throws.
            IsBusy = true;
            _cancelTokenSource = new();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            string path = $"{_prefix}{_version}/{_presale}";
            // The boolean from PostAsync is returned as it is; a false result without an exception
            // shows no message here.
            var response = await _apiService.PostAsync<PreSaleDto>(path, preSaleDto, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;
            return response;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
            return false;
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Shows the pre-sale print menu in the top info bar. The handler is registered before
    /// navigating, so the menu's reply on _printToken is not missed.
    /// </summary>
    private async void ShowPrintMenu(Guid serialId)
    {
        // The reply handler is registered before the navigation below, so the menu's answer on
        // _printToken finds it.
        WeakMessengerPlus.RegisterPlus<InfoBarSendMessage, string>(WeakReferenceMessenger.Default, this, _printToken, (r, m) =>
        {
            // The menu is removed from the info bar whatever the reply is.
            InfoBarTopContentControl.Content = null;
            // "InternalControl" is the only choice that prints; a null reply only closes the menu.
            if (m.Value is Tuple<string> tuple && tuple.Item1 == "InternalControl")
            {
                PrintInternalControl(serialId);
            }
            // Once the menu closes, this view takes the function keys back.
            _keysService.SetViewType<SaleOrderViewModel>();
        });

        // Short pause between registering the handler and loading the menu.
        await Task.Delay(300);

        // Loads the menu into the control named InfoBarTopContentControl instead of the main
        // content area.
        _componentNavigationService.SetContentControlName("InfoBarTopContentControl")
        .HavingParameter(x => x.SetMessageToken(_printToken).SetViewGoBack(typeof(SaleOrderView)))
        .Navigate<PreSalePrintMenuView>();
    }

    /// <summary>
    /// Prints the internal control of a posted pre-sale, fetched by its serial, on the POS
    /// setting's pre-sale printer in its PrintFormatPreSaleId format, where 0 means none chosen.
    /// </summary>
    private async void PrintInternalControl(Guid serialId)
    {
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        try
        {
            IsBusy = true;
            _cancelTokenSource = new();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            // Example path: {prefix}{version}/presale/serial/{serialId}, where the serial is the
            // Guid created in CreatePreSaleDto.
            var path = $"{_prefix}{_version}/{_presale}/{_serial}/{serialId}";
            var preSaleRpt = await _apiService.GetEntityAsync<PreSaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            // If no report is returned, the method ends without a message.
            if (preSaleRpt is null) return;

            // The format is checked after the fetch, so the report is loaded even when the format
            // setting is 0.
            if (_variableService.PosSetting.PrintFormatPreSaleId == 0)
            {
                _statusNotifyService.ShowError(Lang.PreSalePrintFormatIsNotSet);
                return;
            }

            var printerName = _variableService.PosSetting.PreSaleNotePrinter;
            // Only Matrix24DualRow produces a print; any other format id reaches default, and
            // nothing is printed or shown.
            switch ((EnumPrintFormatPreSale)_variableService.PosSetting.PrintFormatPreSaleId)
            {
                case EnumPrintFormatPreSale.Matrix24DualRow:
                    // The print service builds a document from a one-element report list plus the
                    // shop rule and sale setting; the printer name is also set on the document's
                    // settings before Print.
                    PrintDocument printDocument = _sWFPreSalePrintService.InternalControlDual(printerName, [preSaleRpt], _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);
                    printDocument.PrinterSettings.PrinterName = printerName;
                    printDocument.Print();
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// New rows get a fresh Id and a TaxRate of 10; GetProductByCode uses the Id to find the row it
    /// fills.
    /// </summary>
    private void AddRow() => SaleOrdersCollection.Add(new SaleItemBind { Id = Guid.NewGuid(), TaxRate = 10m });

    private void CancelPreSale()
    {
        // Asks for confirmation only when some line has a positive SubTotal; if every line is
        // zero, no prompt appears and nothing is cleared.
        if (SaleOrdersCollection.Any(x => x.SubTotal > 0))
        {
            var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete,
               System.Windows.MessageBoxImage.Error);
            // Only OK clears, and clearing also resets the customer and operation type to the
            // sale-setting defaults.
            if (result == System.Windows.MessageBoxResult.OK)
            {
                ClearSaleOrders();
            }
        }
    }

    private void SearchProduct()
    {
        // Only the first selected product is used; the currency update runs before the line is
        // filled, so it is already on the order when the filled line triggers the totals.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<ProductMinBind>, string>(WeakReferenceMessenger.Default, this,
        _productToken, async (r, m) =>
        {
            var model = m.Value.FirstOrDefault();
            if (model != null)
            {
                await HandleMoneyUpdate(model);
                PopulatePreSaleCollection(model);
            }
        });

        // GoBackOnSelect is false here, unlike in the customer search; CheckMoneyBeforeEnter is
        // true only when the grid already has populated lines, and MoneyId passes the order's
        // current currency.
        ProductRequestCondition request = new()
        {
            GoBackOnSelect = false,
            CheckMoneyBeforeEnter = SaleOrdersCollection.Any(x => x.IsPopulate),
            CheckStockBeforeEnter = true,
            MoneyId = SaleOrderBind.MoneyId
        };

        _navigationService
            .HavingParameter(x => x
            .SetViewGoBack(typeof(SaleOrderView))
            .SetMessageToken(_productToken)
            .SetReloadOnNavigate()
            .SetPassObject(request)
            )
            .Navigate<ProductSearchView>();

    }

    private void CustomerSearch()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this,
        _customerToken, (r, m) =>
        {
            // Only the first account in the reply is used; an empty reply changes nothing.
            var model = m.Value.FirstOrDefault();
            if (model is not null)
            {
                // The picked account is stored before the currency check, so CustomerAccountBind
                // holds it even when it is rejected, while the order's customer fields stay as
                // they were.
                CustomerAccountBind = model;

                //// The model currency is different to SaleOrder currency so error
                if (CustomerAccountBind.MoneyId != SaleOrderBind.MoneyId)
                {
                    _statusNotifyService.ShowError(Lang.CustomerCurrencyIsInvalid);
                    return;
                }

                SaleOrderBind.CustomerName = CustomerAccountBind.CustomerFullName;
                SaleOrderBind.CustomerRuc = CustomerAccountBind.Ruc;
                SaleOrderBind.CustomerAccountName = CustomerAccountBind.Name;
                SaleOrderBind.CreditLimit = CustomerAccountBind.CreditLimit.ToString("N2");
                SaleOrderBind.CustomerId = CustomerAccountBind.CustomerId;
                SaleOrderBind.CustomerAccountId = CustomerAccountBind.Id;
                SaleOrderBind.CustomerAddress = CustomerAccountBind.CustomerAddress;
                SaleOrderBind.CustomerPhone = CustomerAccountBind.CustomerPhone;
                SaleOrderBind.CustomerAccount = CustomerAccountBind.AccountNum;

                // The sale setting's default customer gets the cash operation type and any other
                // customer gets the credit one; for example, choosing an account of the default
                // customer selects OperTypeIdCashSale.
                var cashSaleOperation = _variableService.SaleSettingRTO.OperTypeIdCashSale;
                var creditSaleOperation = _variableService.SaleSettingRTO.OperTypeIdCreditSale;

                var mainCustomerId = _variableService.SaleSettingRTO.CustomerId;

                var opertypeSelected = mainCustomerId == CustomerAccountBind.CustomerId ? cashSaleOperation : creditSaleOperation;

                // Fetched by id without awaiting; the order's operation type name and id change
                // when that request returns.
                GetOperationType(opertypeSelected);

            }
        });

        // Unlike the product search, GoBackOnSelect is true and IsRequest is set; the order's
        // MoneyId is passed to the search.
        CustomerRequestCondition request = new()
        {
            GoBackOnSelect = true,
            IsRequest = true,
            MoneyId = SaleOrderBind.MoneyId
        };

        _navigationService
            .HavingParameter(x => x
            .SetViewGoBack(typeof(SaleOrderView))
            .SetMessageToken(_customerToken)
            .SetReloadOnNavigate()
            .SetCondition(request)
            )
            .Navigate<CustomerAccountSearchView>();

    }

    private void Setting()
    {
        // The currency dialog is refused while any line is populated, so lines and order share one
        // currency.
        if (SaleOrdersCollection.AsQueryable().Any(x => x.IsPopulate))
        {
            _statusNotifyService.ShowWarning(Lang.GridContainsRecords);
            return;
        }

        // Registered before the modal opens; the reply carries the chosen money, or is empty when
        // nothing was chosen.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<MoneyBind>, string>(WeakReferenceMessenger.Default, this,
        _settingToken, async (r, m) =>
        {
            var money = m.Value.FirstOrDefault();
            if (money != null)
            {
                // For a credit order the currency must stay the one already on the order. A
                // different selection is rejected and nothing is changed.
                if (SaleOrderBind.OperationTypeId == _variableService.SaleSettingRTO.OperTypeIdCreditSale)
                {
                    if (SaleOrderBind.MoneyId != money.Id)
                    {
                        _statusNotifyService.ShowError(Lang.CustomerCurrencyIsInvalid);
                        return;
                    }
                }

                SaleOrderBind.MoneyName = money.Name;
                SaleOrderBind.MoneyId = money.Id;
                SaleOrderBind.MoneySymbol = money.Symbol;
                SaleOrderBind.Exchange = money.Exchange;
                SaleOrderBind.DecimalPlaces = money.DecimalPlaces;
                // Shop and box are refreshed from the session along with each accepted currency.
                SaleOrderBind.ShopId = _variableService.ShopRTO.Id;
                SaleOrderBind.BoxId = _variableService.BoxRTO.Id;
            }
            // After any reply, including an empty or rejected one, focus goes back to a free cell
            // and the keys return to this view.
            await Task.Delay(200);
            SelectFreeCellCommand?.Execute(null);
            _keysService.SetViewType<SaleOrderViewModel>();
        });

        //// Send current MoneyBind
        _modalNavigationService
            .HavingParameter(x => x
            .SetCondition(SaleOrderBind.MoneyId)
            .SetMessageToken(_settingToken)
            )
            .NavigateModal<SaleSettingView>();
    }

    /// <summary>
    /// A null parameter is ignored; a removal raises CollectionChanged, which recomputes the
    /// totals.
    /// </summary>
    private void DeleteRow(SaleItemBind preSaleItem)
    {
        if (preSaleItem is not null)
        {
            SaleOrdersCollection.Remove(preSaleItem);
        }
    }

    private void FollowSaleOrder()
    {
        // Restores a parked order chosen in the follow dialog, replacing whatever the grid holds.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PreSaleStoreBind>, string>(WeakReferenceMessenger.Default, this,
        _followToken, async (r, m) =>
        {
            var model = m.Value.FirstOrDefault();
            if (model != null)
            {
                // A grid with populated lines is parked first through StopSaleOrder, so replacing
                // it does not lose those lines.
                if (SaleOrdersCollection.AsQueryable().Where(x => x.IsPopulate).Any())
                {
                    StopSaleOrder();
                }

                // the value is deserialized
                // in Follow form select one and that is this
                JsonSerializerOptions _jsonSerializerOptions = new JsonSerializerOptions
                {
                    PropertyNameCaseInsensitive = true
                };


                // The whole header comes back from the stored JSON, so SaleOrderBind takes the
                // parked order's currency, customer and totals.
                SaleOrderBind saleOrder = JsonSerializer.Deserialize<SaleOrderBind>(model.JsonModel, _jsonSerializerOptions);
                SaleOrderBind = saleOrder;

                List<SaleItemBind> details = JsonSerializer.Deserialize<List<SaleItemBind>>(model.JsonDetails, _jsonSerializerOptions);

                if (details != null)
                {
                    // The restored lines replace the grid, and blank rows are then added up to 200
                    // in total; for example, 3 restored lines get 197 blank rows.
                    SaleOrdersCollection.Clear();
                    SaleOrdersCollection.AddRange(details);
                }

                int emptyItems = 200 - details.Count;
                for (int i = 0; i < emptyItems; i++)
                {
                    SaleOrdersCollection.Add(new SaleItemBind() { Id = Guid.NewGuid(), TaxRate = 10m });
                }

                // The stored entry is deleted from the local store once loaded, so a parked order
                // can be resumed only once.
                _saleOrderRepository.Delete(model.Id);

                await Task.Delay(200);

                SelectFreeCellCommand?.Execute(null);
            }

        });

        // Opens the follow dialog modally; the pick comes back on _followToken.
        _modalNavigationService
            .HavingParameter(x => x
            .SetMessageToken(_followToken)
       )
            .NavigateModal<FollowPreSaleView>();
    }

    /// <summary>
    /// Parks the current order in the local store and then clears the grid for a new order.
    /// </summary>
    private void StopSaleOrder()
    {
        // Only populated lines are saved; blank rows are not stored.
        List<SaleItemBind> saleOrders = [.. SaleOrdersCollection.Where(x => x.IsPopulate)];

        // With no populated line there is nothing to park, so nothing is stored or cleared.
        if (saleOrders?.Count == 0) return;

        JsonSerializerOptions _jsonSerializerOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };

        // Header and lines are stored as JSON, and FollowSaleOrder reads them back with the same
        // case-insensitive options.
        string jsonCaseModel = JsonSerializer.Serialize(SaleOrderBind, _jsonSerializerOptions);
        string jsonDetailsModel = JsonSerializer.Serialize(saleOrders, _jsonSerializerOptions);

        // Customer, currency, total, date, user and box sit beside the JSON as separate fields;
        // the Id is a new Guid that FollowSaleOrder later uses to delete the entry.
        var entity = new SaleOrderStore
        {
            Id = Guid.NewGuid(),
            CustomerName = SaleOrderBind.CustomerName,
            Ruc = SaleOrderBind.CustomerRuc,
            MoneyId = SaleOrderBind.MoneyId,
            MoneyName = SaleOrderBind.MoneyName,
            SaleDate = DateTime.Now,
            Total = SaleOrderBind.TotalNet,
            UserId = _variableService.UserRTO.Id,
            BoxId = _variableService.BoxRTO.Id,
            BoxName = _variableService.BoxRTO.Name,
            JsonModel = jsonCaseModel,
            JsonDetails = jsonDetailsModel,
        };

        // The insert comes before the clear, so the lines are already stored when the grid is
        // reset.
        _saleOrderRepository.Insert(entity);

        ClearSaleOrders();
    }


    private void DataGridKeyEventArgs(KeyEventArgs args)
    {
        switch (args.Key)
        {

            case Key.F9:
                // CellInfo.RowIndex is used as a direct index into the collection.
                SaleItemBind current = SaleOrdersCollection[CellInfo.RowIndex];
                if (current is not null)
                {
                    if (current.IsPopulate)
                    {

                    }
                }
                break;
        }
    }

    /// <summary>
    /// Loads the sale setting for the session currency and writes its default customer and cash
    /// operation type onto the order.
    /// </summary>
    private async void GetDefaultCustomer()
    {

        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            // Being offline is turned into an exception, so it goes to the same catch as other
            // failures.
            if (!_networkService.CheckIfInternet())
            {
                throw new Exception(Lang.CheckInternetConnection);
            }

            IsBusy = true;
            // Example path: {prefix}{version}/salesetting/money/{session money id}/rto.
            string path = $"{_prefix}{_version}/{_salesetting}/{_money}/{_variableService.MoneyRTO.Id}/{_rto}";

            var salesetting = await _apiService.GetEntityAsync<Utility.Models.EntityRTO.SaleSettingRTO>(path, _variableService.Token, _cancelTokenSource.Token);

            IsBusy = false;

            // A null setting also throws; in that case SaleSettingRTO and the session copy keep
            // their earlier values.
            SaleSettingRTO = salesetting ?? throw new Exception(Lang.SaleSettingIsInvalid);

            // ClearSaleOrders, CustomerSearch, Setting and PrintInternalControl read this session
            // copy later.
            _variableService.SetSaleSettingRto(salesetting);

            SaleOrderBind.CustomerAccountId = salesetting.CustomerAccountId;
            SaleOrderBind.CustomerId = salesetting.CustomerId;
            SaleOrderBind.CustomerRuc = salesetting.CustomerRuc;
            SaleOrderBind.CustomerAddress = salesetting.CustomerAddress;
            SaleOrderBind.CustomerName = salesetting.CustomerName;
            SaleOrderBind.CustomerAccountName = salesetting.AccountName;
            SaleOrderBind.CustomerAccount = salesetting.AccountNum.ToString();
            SaleOrderBind.CustomerPhone = salesetting.CustomerPhone;
            SaleOrderBind.CreditLimit = salesetting.CreditLimit.ToString("N2");
            SaleOrderBind.OperationTypeName = salesetting.OperTypeCashSaleName;
            SaleOrderBind.OperationTypeId = salesetting.OperTypeIdCashSale;



        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Every failure, including being offline, shows this one fixed message instead of the
            // exception text.
            _statusNotifyService.ShowError("Sale-Setting Error on Load");

        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Builds the order header from session values for currency, shop, box, employee and user; the
    /// delivery date is one day after the UTC order date, and SerialId is a new Guid.
    /// </summary>
    private void InitializePreSaleBind()
    {
        SaleOrderBind = new SaleOrderBind
        {
            ShopId = _variableService.ShopRTO.Id,
            BoxId = _variableService.BoxRTO.Id,
            MoneySymbol = _variableService.MoneyRTO.Symbol,
            MoneyId = _variableService.MoneyRTO.Id,
            Exchange = _variableService.MoneyRTO.Exchange,
            MoneyName = _variableService.MoneyRTO.Name,
            DecimalPlaces = _variableService.MoneyRTO.DecimalPlaces,
            ShopName = _variableService.ShopRTO.Name,
            EmployeeName = _variableService.EmployeeRTO.Name,
            UserName = _variableService.UserRTO.FullName,
            MoneyReference1 = "DOLLAR",
            MoneyReference2 = "PESO",
            MoneyReference3 = "REAL",
            Id = 0,
            OrderDate = DateTime.UtcNow,
            DeliveryDate = DateTime.UtcNow.AddDays(1),
            TenantId = _variableService.CompanyRTO.Id,
            SerialId = Guid.NewGuid(),
            UserId = _variableService.UserRTO.Id,
            Status = true,
            IsProcessed = false,
            EmployeeId = _variableService.EmployeeRTO.Id,
        };
    }

    /// <summary>
    /// F1 opens the product search, F3 the currency settings, F5 the customer search, F6 parks the
    /// order through its command, F7 resumes a parked one, and Alt+D cancels; F2, F4, F8 and F9 do
    /// nothing here.
    /// </summary>
    private void KeysService_PressKey(Keys keys)
    {
        switch (keys)
        {



            case Keys.F1:
                SearchProduct();
                break;

            case Keys.F3:
                Setting();
                break;

            case Keys.F5:
                CustomerSearch();
                break;

            case Keys.F6:
                StopSaleOrderCommand.Execute(null);
                break;

            case Keys.F7:
                FollowSaleOrder();
                break;

            case Keys.F9:
                break;

            case Keys.Alt_D:
                CancelPreSale();
                break;

            case Keys.F2:
                break;
            case Keys.F4:
                break;
            case Keys.F8:
                break;
        }
    }

    private void ClearSaleOrders()
    {
        // Resets the customer and the cash operation type to the defaults from the sale settings,
        // then rebuilds the 200 blank rows and zeroes the totals.
        SaleOrderBind.CustomerAccountId = _variableService.SaleSettingRTO.CustomerAccountId;
        SaleOrderBind.CustomerId = _variableService.SaleSettingRTO.CustomerId;
        SaleOrderBind.CustomerName = _variableService.SaleSettingRTO.CustomerName;
        SaleOrderBind.CustomerRuc = _variableService.SaleSettingRTO.CustomerRuc;
        SaleOrderBind.CustomerAddress = _variableService.SaleSettingRTO.CustomerAddress;
        SaleOrderBind.CustomerPhone = _variableService.SaleSettingRTO.CustomerPhone;
        SaleOrderBind.CustomerAccount = _variableService.SaleSettingRTO.AccountNum.ToString();
        SaleOrderBind.OperationTypeName = _variableService.SaleSettingRTO.OperTypeCashSaleName;
        SaleOrderBind.OperationTypeId = _variableService.SaleSettingRTO.OperTypeIdCashSale;
        SaleOrdersCollection.Clear();
        AddInitialRows();
        SumSaleOrders();
        // Called without ?. so SelectFreeCellCommand must already be set by the time a clear runs.
        SelectFreeCellCommand.Execute(null);
    }

    /// <summary>
    /// Each total covers populated lines only and is rounded to the order's DecimalPlaces. For
    /// example, lines of SalePrice 5 × Quantity 2 and 3 × 1 give TotalGross 13. Discount and cost
    /// are multiplied by Quantity per line, while SubTotal and TaxIvaValue are summed as they are.
    /// </summary>
    private void SumSaleOrders()
    {
        SaleOrderBind.TotalNet =
            Math.Round(SaleOrdersCollection
                .Where(x => x.IsPopulate)
                .Sum(s => s.SubTotal),
                SaleOrderBind.DecimalPlaces);

        SaleOrderBind.TotalDiscount =
            Math.Round(SaleOrdersCollection
            .Where(x => x.IsPopulate)
            .Sum(s => s.Discount * s.Quantity),
            SaleOrderBind.DecimalPlaces);

        SaleOrderBind.TotalGross =
            Math.Round(SaleOrdersCollection
            .Where(x => x.IsPopulate)
            .Sum(s => s.SalePrice * s.Quantity),
            SaleOrderBind.DecimalPlaces);

        SaleOrderBind.TotalCost =
            Math.Round(SaleOrdersCollection
            .Where(x => x.IsPopulate)
            .Sum(s => s.CostPrice * s.Quantity),
            SaleOrderBind.DecimalPlaces);

        SaleOrderBind.TotalTax =
            Math.Round(SaleOrdersCollection
            .Where(x => x.IsPopulate)
            .Sum(s => s.TaxIvaValue),
            SaleOrderBind.DecimalPlaces);
    }

    /// <summary>
    /// Both the constructor and ClearSaleOrders seed 200 blank rows; NavigateCell appends more when
    /// editing reaches the end.
    /// </summary>
    private void AddInitialRows()
    {
        for (int i = 0; i < 200; i++)
        {
            SaleOrdersCollection.Add(new SaleItemBind { Id = Guid.NewGuid(), TaxRate = 10m });
        }
    }

    /// <summary>
    /// Switches the order to the product's currency when they differ and at least one row is still
    /// blank; filled lines keep their values, and a failed lookup leaves the currency unchanged.
    /// </summary>
    private async Task HandleMoneyUpdate(ProductMinBind model)
    {
        if (SaleOrdersCollection.Any(x => !x.IsPopulate) && model.MoneyId != SaleOrderBind.MoneyId)
        {
            var money = await GetMoneyAsync(model.MoneyId);
            if (money == null) return;

            SaleOrderBind.MoneySymbol = money.Symbol;
            SaleOrderBind.MoneyId = money.Id;
            SaleOrderBind.Exchange = money.Exchange;
            SaleOrderBind.MoneyName = money.Name;
            SaleOrderBind.DecimalPlaces = money.DecimalPlaces;
        }
    }

    /// <summary>
    /// Returns null after showing the error message when the request throws, which
    /// HandleMoneyUpdate treats as "keep the current currency".
    /// </summary>
    private async Task<Utility.Models.EntityDto.MoneyDto> GetMoneyAsync(int moneyId)
    {
        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            string path = $"{_prefix}{_version}/{_money}/{moneyId}";

            IsBusy = true;

            var result = await _apiService.GetEntityAsync<Utility.Models.EntityDto.MoneyDto>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            return result;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
            return null;
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Fills the first blank row in grid order with the picked product and stops; when no row is
    /// blank, the pick is dropped.
    /// </summary>
    private void PopulatePreSaleCollection(ProductMinBind model)
    {
        foreach (SaleItemBind saleOrderItem in SaleOrdersCollection)
        {
            if (!saleOrderItem.IsPopulate)
            {
                saleOrderItem.ProductId = model.Id;
                saleOrderItem.Code = model.Code;
                saleOrderItem.Name = model.Name;
                saleOrderItem.CostPrice = model.CostPrice;
                saleOrderItem.SalePrice = model.SalePrice;
                saleOrderItem.MaximumDiscount = model.MaxDiscount;
                saleOrderItem.TaxRate = model.TaxRate;
                saleOrderItem.MoneyId = model.MoneyId;
                saleOrderItem.UserId = _variableService.UserRTO.Id;
                saleOrderItem.DiscountPercent = 0;
                saleOrderItem.IsPopulate = true;
                saleOrderItem.Quantity = model.Quantity;
                // The filled row gets a new Id, replacing the one it had while blank.
                saleOrderItem.Id = Guid.NewGuid();
                saleOrderItem.MoneyId = saleOrderItem.MoneyId;
                saleOrderItem.CanSellBelowPrice = _variableService.UserSettingRTO.CanSellBelowPrice;
                // SalePrice and the value passed to SetOriginalSalePrice both come from the picked
                // product.
                saleOrderItem.SetOriginalSalePrice(model.SalePrice);
                break;
            }
        }
    }


    /// <summary>
    /// Fetches the operation type by id and maps it with AutoMapper; on success it sets the order's
    /// operation type name and id.
    /// </summary>
    private async void GetOperationType(int operationTypeId)
    {
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;

            // Example path: {prefix}{version}/OperationTypes/{operationTypeId}.
            string path = $"{_prefix}{_version}/{_operationTypes}/{operationTypeId}";

            var entity = await _apiService.GetEntityAsync<Utility.Models.EntityDto.OperationTypeDto>(path, _variableService.Token, _cancelTokenSource.Token);
            var operationTypeBind = _mapper.Map<OperationTypeBind>(entity);
            SaleOrderBind.OperationTypeName = operationTypeBind.Name;
            SaleOrderBind.OperationTypeId = operationTypeBind.Id;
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
    /// Looks up a product by the typed code at the given price level and fills the row whose Id
    /// matches rowId. It returns true once the product is found in the order's currency, and false
    /// for an empty code, a currency mismatch or any error.
    /// </summary>
    private async Task<bool> GetProductByCode(string code, int pricelevel, Guid rowId)
    {
        try
        {
            if (string.IsNullOrEmpty(code)) return false;

            // Single quotes become hyphens before URL encoding; for example, A'12 is looked up as
            // A-12.
            code = code.Replace("'", "-");
            var currentCode = code;

            // A row filled from a typed code always starts at quantity 1.
            decimal currentQuantity = 1.0m;

            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            // Example path: {prefix}{version}/products/item/code/{encoded
            // code}/pricelevel/{pricelevel}.
            string path = $"{_prefix}{_version}/{_products}/{_item}/{_code}/{StringHelper.ToUrlEncodeClient(currentCode)}/{_pricelevel}/{pricelevel}";

            IsBusy = true;
            var product = await _apiService.GetEntityAsync<Utility.Models.EntityRTO.ProductItem>(path, _variableService.Token, _cancelTokenSource.Token);

            //// The model currency is different to SaleOrder currency so error
            if (product.MoneyId != SaleOrderBind.MoneyId)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(Lang.ProductCurrencyIsInvalid);
                return false;
            }

            // Rows are matched by Id rather than by position, so the row is found even if the grid
            // order has changed.
            foreach (var item in SaleOrdersCollection)
            {
                if (item.Id == rowId)
                {
                    item.Code = product.Code;
                    item.Name = product.Name;
                    item.TaxRate =  product.TaxRate;
                    item.UserId = _variableService.UserRTO.Id;
                    item.IsPopulate = true;
                    item.MoneyId = product.MoneyId;
                    item.ProductId = product.Id;
                    item.DiscountPercent = 0m;
                    // Cost and sale prices are rounded to the order's decimal places, while
                    // SetOriginalSalePrice receives the unrounded sale price.
                    item.CostPrice = Math.Round(product.CostPrice, SaleOrderBind.DecimalPlaces);
                    item.MaximumDiscount = product.MaxDiscount;
                    item.Quantity = currentQuantity;
                    item.SalePrice = Math.Round(product.SalePrice, SaleOrderBind.DecimalPlaces);
                    item.CanSellBelowPrice = _variableService.UserSettingRTO.CanSellBelowPrice;
                    item.SetOriginalSalePrice(product.SalePrice);
                    break;
                }
            }

            IsBusy = false;
            return true;
        }
        catch (Exception ex)
        {
            IsBusy = false;

            _statusNotifyService.ShowError(ex.Message);
            return false;
        }
    }


    /***** Event Methods to Autocalculate *****/
    private void SaleOrderCollection_ItemChanged(object? sender, System.ComponentModel.PropertyChangedEventArgs e)
    {
        // Only these three properties trigger a recompute; changing, for example, only Code or
        // Name leaves the totals as they are.
        if (e.PropertyName == "SalePrice" || e.PropertyName == "Quantity" || e.PropertyName == "DiscountPercent")
        {
            SumSaleOrders();
        }
    }

    private void SaleOrderCollection_CollectionChanged(object? sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
        // Only removals recompute here; rows are blank when added, and filling them raises
        // ItemChanged instead.
        switch (e.Action)
        {
            case System.Collections.Specialized.NotifyCollectionChangedAction.Remove:
                SumSaleOrders();
                break;
        }
    }

    /*** CellEditUtility ***/

    public void DataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
    {
        // Remembers the edited cell so that PreviewKeyDown knows where the Enter key came from.
        _columnIndex = e.Column.DisplayIndex;
        _rowIndex = e.Row.GetIndex();
        _isCellEditing = true;
    }

    public void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
        // The editing flag drops on every edit end, whether it was committed or cancelled.
        _isCellEditing = false;

        if (e.EditAction == DataGridEditAction.Commit)
        {
            // A committed edit in display column 1 marks the row populated when its text is
            // non-empty and unpopulated when it is empty, which includes or excludes the row from
            // totals and posting.
            if (e.Column.DisplayIndex == 1)
            {
                if (e.Row.Item is SaleItemBind saleOrderItem)
                {
                    var code = e.EditingElement as TextBox;
                    saleOrderItem.IsPopulate = !string.IsNullOrEmpty(code.Text);
                }
            }
        }
    }

    /// <summary>
    /// Enter outside an edit is re-raised as a Tab key press. During an edit, Enter moves along the
    /// row by remembered column: in code column 0 it looks up the product and jumps to 2, then 2
    /// goes to 3, 3 to 4, 4 to 5, and 5 wraps back to 0 on the same row.
    /// </summary>
    public async void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {

        if (e.Key == Key.Enter)
        {
            // Marked handled, so the grid does not also run its own Enter behaviour.
            e.Handled = true;
            if(!_isCellEditing)
            {
                var tabKeyEvent = new KeyEventArgs(
                        e.KeyboardDevice,
                        e.InputSource,
                        e.Timestamp,
                        Key.Tab
                    )
                {
                    RoutedEvent = Keyboard.KeyDownEvent
                };

                // The synthetic Tab goes through the input manager, so the grid moves focus
                // exactly as for a real Tab.
                InputManager.Current.ProcessInput(tabKeyEvent);
                return;
            }
            
            DataGrid DG = sender as DataGrid;
            switch (_columnIndex)
            {
                case 0:
                    if (e.OriginalSource is not TextBox txt) break;
                    if (DG.CurrentItem is not SaleItemBind saleItem) break;
                    // The trimmed code is looked up for the current row; when the lookup fails,
                    // focus stays on the code cell.
                    var isInsert = await GetProductByCode(txt.Text.Trim(), _pricelevelvalue, saleItem.Id);
                    if (!isInsert) break;
                    NavigateCell(DG, colIndex: 2, rowIndex: _rowIndex);
                    break;

                case 2:
                    NavigateCell(DG, colIndex: 3, rowIndex: _rowIndex);
                    break;

                case 3:
                    NavigateCell(DG, colIndex: 4, rowIndex: _rowIndex);
                    break;
                case 4:
                    NavigateCell(DG, colIndex: 5, rowIndex: _rowIndex);
                    break;
                case 5:
                    NavigateCell(DG, colIndex: 0, rowIndex: _rowIndex);
                    break;
                default:
                    break;
            }


        }

    }

    /// <summary>
    /// Moves the current cell to the given column and row. It stops with a commit at column 5 of
    /// the last row, and appends a blank row when the remembered edit row is at or past the last
    /// item; for example, editing row 199 of 200 adds row 201 before moving. Errors are shown, not
    /// thrown.
    /// </summary>
    public void NavigateCell(DataGrid DG, int colIndex, int rowIndex)
    {
        try
        {
            if (DG.Items.Count > 0 && DG.Columns.Count > 0)
            {
                // At the last column of the last row, the edit is committed and the current cell
                // is not moved.
                if (colIndex == 5 && rowIndex == DG.Items.Count - 1)
                {
                    DG.CommitEdit();
                    return;
                }

                // Uses the remembered edit row _rowIndex for this end-of-grid test.
                if (_rowIndex >= DG.Items.Count - 1)
                {
                    DG.CommitEdit();
                    AddRow();
                }

                // The target cell becomes current and is added to the selection.
                DG.CurrentCell = new DataGridCellInfo(DG.Items[rowIndex], DG.Columns[colIndex]);
                DG.SelectedCells.Add(DG.CurrentCell);
            }
        }
        catch (Exception ex)
        {

            _statusNotifyService.ShowError(ex.Message);
        }
        
    }

    /// <summary>
    /// Runs on every arrival at this view: restores the page title, selects a free cell, and takes
    /// the function keys back.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);

        _topBarService.SetPageTitle(PageTitle);
        SelectFreeCellCommand?.Execute(null);
        _keysService.SetViewType<SaleOrderViewModel>();
    }

    #endregion
}
