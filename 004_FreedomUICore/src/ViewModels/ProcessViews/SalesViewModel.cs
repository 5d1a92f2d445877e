/*
 * Runs the point-of-sale screen. It keeps an editable grid of sale rows and a SaleBind holding the
 * sale's currency, shop and box, and it maps function keys to actions. Most actions work the same
 * way: a handler is registered on WeakReferenceMessenger under a token, then a modal or page is
 * opened with that token, and the handler applies the reply, refocuses the freeze cell and takes
 * back key routing. Finalizing checks that every filled row uses the sale's currency, then goes to
 * a credit payoff flow or a cash flow, and either one saves, clears the sale and offers printing.
 */
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Core.AdvancedMethod;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Report.ReportInterface;
using Freedom.UICore.Builder;
using Freedom.UICore.Enums;
using Freedom.UICore.Helper;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.Models.GeneralPurpose;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.InfoBarViews;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using Freedom.SWForms.Inteface;
using System;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews;
public class SalesViewModel : SaleBaseViewModel
{
    /// <summary>
    /// Joined after the prefix and version to build the chunked sales insert path.
    /// </summary>
    private readonly string _sales = "sales";
    private readonly string _chunk = "chunk";
    public CellInfo CellInfo { get; set; }

    /// <summary>
    /// Order matters here: SaleBind must exist before it is filled with the current money, shop and
    /// box, and the collection handlers are attached before AddInitialRows adds the first rows.
    /// </summary>
    public SalesViewModel(
        IPrintDialogService printDialogService,
        ISaleReport saleReport,
        ISaleRepository saleRepository,
        IComponentNavigationService componentNavigationService,
        ISWFSalePrintService sWFSalePrintService)
    {
        PageTitle = new(Lang.Sales, MaterialDesignIcons.CartVariant);
        AddRowCommand = new RelayCommand(AddRow);
        CancelCommand = new RelayCommand(CancelSale);
        SearchProductCommand = new RelayCommand(SearchProduct<SalesView>);
        PersonCommand = new RelayCommand(SearchPerson<SalesView>);
        CustomerCommand = new RelayCommand(CustomerSearch<SalesView>);
        SaveCommand = new RelayCommand(FinalizeSale);
        SettingCommand = new RelayCommand(Setting);
        PriceLevelCommand = new RelayCommand(PriceLevel);
        SaleInvoicesViewCommand = new RelayCommand(ViewSaleInvoices<SalesView>);
        DeleteRowCommand = new RelayCommand<SaleItemBind>(DeleteRow);
        AlterStockCommand = new RelayCommand<SaleItemBind>(AlterStock);
        // StopSale receives the sale type and a predicate that marks which rows count as filled,
        // so empty placeholder rows are left out.
        StopSaleCommand = new RelayCommand(() => StopSale(saleType.sale, x => x.IsPopulate));
        FollowSaleCommand = new RelayCommand(FollowSale);
        ProductQuickCommand = new RelayCommand(QuickProduct);
        DataGridKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(DataGridKeyEventArgs);
        FractionalSaleCommand = new RelayCommand<SaleItemBind>(FractionalSale);
        SaleCollection = new ObservableCollectionPlus<SaleItemBind>();
        SaleCollection.CollectionChanged += SaleCollection_CollectionChanged;
        SaleCollection.ItemChanged += SaleCollection_ItemChanged;
        PersonBind = new PersonBind();
        CustomerAccountBind = new CustomerAccountBind();
        SaleBind = new SaleBind();
        AddInitialRows();
        // For example, with _version "v1" this gives _prefix + "v1/sales/chunk".
        _insertPath = _prefix + _version + "/" + _sales + "/" + _chunk;
        SaleBind.BoxId = _variableService.BoxRTO.Id;
        SaleBind.ShopId = _variableService.ShopRTO.Id;
        SaleBind.MoneySymbol = _variableService.MoneyRTO.Symbol;
        SaleBind.MoneyId = _variableService.MoneyRTO.Id;
        SaleBind.Exchange = _variableService.MoneyRTO.Exchange;
        SaleBind.MoneyName = _variableService.MoneyRTO.Name;
        // Fixed reference currency labels, set apart from the selected money.
        SaleBind.MoneyReference1 = "DOLLAR";
        SaleBind.MoneyReference2 = "PESO";
        SaleBind.MoneyReference3 = "REAL";
        _printDialogService = printDialogService;
        _saleReport = saleReport;
        _saleRepository = saleRepository;
        _componentNavigationService = componentNavigationService;
        _sWFSalePrintService = sWFSalePrintService;
        GetDefaultCustomer();
        ScaleWeightSetting = new ScaleWeightSettingBind();
        GetScaleWeightSetting();
        // Key presses reach KeysService_PressKey only while this view model is the active view
        // type, which is why every flow below calls SetViewType when it ends.
        _keysService.Subscribe<SalesViewModel>(KeysService_PressKey);
    }

    /// <summary>
    /// Maps shortcut keys to the same actions as the toolbar commands. F6 goes through
    /// StopSaleCommand, so it uses the command's sale-type and filled-row arguments.
    /// </summary>
    private void KeysService_PressKey(Keys keys)
    {
        switch (keys)
        {
            case Keys.F1:
                SearchProduct<SalesView>();
                break;
            case Keys.F3:
                Setting();
                break;
            case Keys.F4:
                SearchPerson<SalesView>();
                break;
            case Keys.F5:
                CustomerSearch<SalesView>();
                break;
            case Keys.F6:
                StopSaleCommand.Execute(null);
                break;
            case Keys.F7:
                FollowSale();
                break;
            case Keys.F8:
                ProductQuickCommand?.Execute(null);
                break;
            case Keys.F10:
                ViewSaleInvoices<SalesView>();
                break;
            case Keys.F12:
                FinalizeSale();
                break;
            case Keys.Alt_D:
                CancelSale();
                break;
            case Keys.Ctrl_L:
                PriceLevel();
                break;
            case Keys.Alt_Add:
                SelectFreecellCommand?.Execute(null);
                break;

            // These keys are listed only to show they are deliberately ignored here; they behave
            // like the default case.
            case Keys.F2:
                //nothing
                break;
            case Keys.F9:
                //nothing
                break;
            case Keys.F11:
                //nothing
                break;
            case Keys.Esc:
                //nothing
                break;
            case Keys.Alt_A:
                //nothing
                break;
            case Keys.Alt_B:
                //nothing
                break;
            case Keys.Alt_C:
                //nothing
                break;
            default:
                break;
        }
    }



    /// <summary>
    /// Ignores null rows and empty placeholder rows, because only a filled row has a product code
    /// to pass on. The stock page returns to SalesView when it closes.
    /// </summary>
    private void AlterStock(SaleItemBind saleItem)
    {
        if (saleItem is null) return;
        if (!saleItem.IsPopulate) return;
        _navigationService
          .HavingParameter(x => x
          .SetViewGoBack(typeof(SalesView))
          .SetMessageToken(string.Empty)
          .SetCondition(true)
          .SetPassObject(NavParameter!, saleItem.Code))
          .Navigate<AlterStockView>();
    }

    /// <summary>
    /// Refuses to change settings while any row is filled. FinalizeSale rejects rows whose MoneyId
    /// differs from the sale's, so changing currency mid-sale would block finalizing.
    /// </summary>
    private void Setting()
    {
        if (SaleCollection.AsQueryable().Where(x => x.IsPopulate).Any())
        {
            _statusNotifyService.ShowWarning(Lang.GridContainsRecords);
            return;
        }
        // The reply handler is registered before the modal opens, so the modal's reply under
        // _settingToken is received.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<MoneyBind>, string>(WeakReferenceMessenger.Default,
            this, _settingToken, async (r, m) =>
            {
                var money = m.Value.FirstOrDefault();
                if (money is not null)
                {
                    // For a credit sale, the currency cannot change. Choosing a different money
                    // shows an error and keeps the current one.
                    if (SaleBind.OperationTypeId == _variableService.SaleSettingRTO.OperTypeIdCreditSale)
                    {
                        if (SaleBind.MoneyId != money.Id)
                        {
                            _statusNotifyService.ShowError(Lang.CustomerCurrencyIsInvalid);
                            return;
                        }
                    }

                    SaleBind.MoneyName = money.Name;
                    SaleBind.MoneyId = money.Id;
                    SaleBind.MoneySymbol = money.Symbol;
                    SaleBind.MoneyName = money.Name;
                    SaleBind.Exchange = money.Exchange;
                    SaleBind.DecimalPlaces = money.DecimalPlaces;
                    SaleBind.ShopId = _variableService.ShopRTO.Id;
                    SaleBind.BoxId = _variableService.BoxRTO.Id;
                }
                // Small delay to give the UI time to settle
                await Task.Delay(200);
                // Focus on the target control (Freeze_Cell)
                SelectFreecellCommand?.Execute(null);
                // Takes back keyboard routing from the modal so shortcuts reach this view model
                // again.
                _keysService.SetViewType<SalesViewModel>();
            });

        _modalNavigationService
            .HavingParameter(x => x
            .SetCondition(SaleBind.MoneyId)
            .SetMessageToken(_settingToken))
            .NavigateModal<SaleSettingView>();
    }

    /// <summary>
    /// Opens quick product entry and adds the chosen product to the sale with quantity 1.
    /// </summary>
    private void QuickProduct()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<ProductItem>, string>(WeakReferenceMessenger.Default,
            this, _quickProductToken, async (r, m) =>
            {
                var productItemDto = m.Value?.FirstOrDefault();
                if (productItemDto is not null)
                {
                    // Targets the first empty row. If none is empty, FirstOrDefault gives the
                    // default value of Id.
                    var rowId = SaleCollection.Where(x => !x.IsPopulate)
                        .Select(x => x.Id)
                        .FirstOrDefault();
                    await GetProductByCode(productItemDto.Code, 1, rowId);
                }
                // Small delay to give the UI time to settle
                await Task.Delay(200);
                // Focus on the target control (Freeze_Cell)
                SelectFreecellCommand?.Execute(null);
                _keysService.SetViewType<SalesViewModel>();
            });

        _modalNavigationService
            .HavingParameter(x => x
            .SetCondition(SaleBind.MoneyId)
            .SetMessageToken(_quickProductToken))
            .NavigateModal<ProductQuickView>();
    }

    private void FollowSale()
    {
        // Passes the current currency and the calling view's name so the follow-sales modal knows
        // its context.
        Tuple<int, string> tuple = new(SaleBind.MoneyId, nameof(SalesView));
        _modalNavigationService
            .HavingParameter(x => x
            .SetCondition(tuple)
            .SetCallBack(FollowSaleCallback))
            .NavigateModal<FollowSalesView>();
    }

    /// <summary>
    /// The callback receives an object. Only a SaleStoreBind is loaded as a sale; any other value
    /// just refocuses the grid.
    /// </summary>
    private async void FollowSaleCallback(object? salestore)
    {
        if (salestore is SaleStoreBind saleStoreBind)
        {
            LoadFollowSale(saleType.sale, saleStoreBind);
        }
        // Small delay to give the UI time to settle
        await Task.Delay(200);
        // Focus on the target control (Freeze_Cell)
        SelectFreecellCommand?.Execute(null);
        _keysService.SetViewType<SalesViewModel>();
    }

    /// <summary>
    /// Public entry point, also reached through F12. With no filled rows it returns silently.
    /// </summary>
    public void FinalizeSale()
    {
        int rows = SaleCollection.Count(x => x.IsPopulate);
        if (rows == 0) return;
        // Stops at the first filled row in another currency and names that product in the error.
        // No payment screen opens in that case.
        foreach (var item in SaleCollection.Where(x => x.IsPopulate))
        {
            if (item.MoneyId != SaleBind.MoneyId)
            {
                _statusNotifyService.ShowError($"{Lang.Product}, ({item.Code} - {item.Name})  {Lang.moneyIsInvalid}");
                return;
            }
        }
        // The operation type picks the flow: it matches the configured credit-sale type for
        // credit, and any other value goes to cash.
        if (SaleBind.OperationTypeId == _variableService.SaleSettingRTO.OperTypeIdCreditSale)
        {
            FinishSaleCredit();
        }
        else
        {
            FinishSaleCash();
        }
    }

    /// <summary>
    /// Uses full navigation instead of a modal, going to the payoff calculator and back to
    /// SalesView. The calculator's result comes back under _saleCreditFinishToken.
    /// </summary>
    private void FinishSaleCredit()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PayOffCalculatorResult>, string>(WeakReferenceMessenger.Default,
            this, _saleCreditFinishToken, async (r, m) =>
            {
                var model = m.Value?.FirstOrDefault();
                if (model is not null)
                {
                    SaleDto saleDto = CreateSaleDto(model);
                    bool saveResp = await SaveSale(saleDto);
                    // The sale is cleared only after a successful save. If saving fails, the grid
                    // keeps its rows so the user can try again.
                    if (saveResp)
                    {
                        ClearSale();
                        _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
                        // The short wait lets the success notice show before the print prompt for
                        // the saved serial.
                        await Task.Delay(500);
                        ShowPrintMesaage<SalesView>(saleDto.SerialId);
                    }
                }
            });
        _navigationService
            .HavingParameter(x => x
            .SetViewGoBack(typeof(SalesView))
            .SetMessageToken(_saleCreditFinishToken)
            .SetPassObject(GetPayoffCalculator()))
            .Navigate<PayOffCalculatorView>();
    }

    /// <summary>
    /// Same flow as the credit path, but it uses the cash finish page and its SaleCashFinish
    /// result, and it checks that the DTO is not null before saving.
    /// </summary>
    private void FinishSaleCash()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<SaleCashFinish>, string>(WeakReferenceMessenger.Default,
            this, _saleCashFinishToken, async (r, m) =>
            {
                var model = m.Value?.FirstOrDefault();
                if (model is not null)
                {
                    SaleDto? saleDto = CreateSaleDto(model);
                    if (saleDto is null)
                    {
                        _statusNotifyService.ShowError($"{nameof(saleDto)} is null, process aborted.");
                        return;
                    }
                    bool saveResp = await SaveSale(saleDto);
                    if (saveResp)
                    {
                        ClearSale();
                        _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
                        await Task.Delay(500);
                        ShowPrintMesaage<SalesView>(saleDto.SerialId);
                    }
                }
            });
        _navigationService
            .HavingParameter(x => x
            .SetViewGoBack(typeof(SalesView))
            .SetMessageToken(_saleCashFinishToken)
            .SetPassObject(CreateSaleCashFishModel()))
            .Navigate<SaleFinishView>();
    }

    /// <summary>
    /// A new GUID for each instance, so fractional-sale replies reach only the handler this
    /// instance registered.
    /// </summary>
    private string _fractionalSaleToken = Guid.NewGuid().ToString();
    /// <summary>
    /// Only filled rows can be split. The modal gets the row itself and sends back the edited row.
    /// </summary>
    private void FractionalSale(SaleItemBind? saleItemBind)
    {
        if (saleItemBind is null || !saleItemBind.IsPopulate) return;
        WeakMessengerPlus.RegisterPlus<VMSendMessage<SaleItemBind>, string>(WeakReferenceMessenger.Default,
            this, _fractionalSaleToken, async (r, m) =>
            {
                var saleItem = m.Value?.FirstOrDefault();
                if (saleItem is not null)
                {
                    // Rows are matched by Id. Only Quantity and SalePrice are copied, and every
                    // other field of the row stays as it was.
                    foreach (var item in SaleCollection.Where(x => x.Id == saleItem.Id))
                    {
                        item.Quantity = saleItem.Quantity;
                        item.SalePrice = saleItem.SalePrice;
                    }
                }
                // Small delay to give the UI time to settle
                await Task.Delay(200);
                // Focus on the target control (Freeze_Cell)
                SelectFreecellCommand?.Execute(null);
                _keysService.SetViewType<SalesViewModel>();
            });

        _modalNavigationService
            .HavingParameter(x => x
            .SetPassObject(saleItemBind)
            .SetMessageToken(_fractionalSaleToken))
            .NavigateModal<FractionalSalesView>();
    }

    /// <summary>
    /// Only F9 is handled here. It acts on the row at CellInfo's current row index, so CellInfo
    /// must point at a grid row.
    /// </summary>
    private void DataGridKeyEventArgs(KeyEventArgs args)
    {
        switch (args.Key)
        {
            case Key.F9:
                var saleItemBind = SaleCollection[CellInfo.RowIndex];
                if (saleItemBind is not null && saleItemBind.IsPopulate)
                {
                    FractionalSale(saleItemBind);
                }               
                break;
        }
    }

    /// <summary>
    /// Runs the base navigation logic first, then restores the title, the grid focus and keyboard
    /// routing each time the view is shown again.
    /// </summary>
    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
        SelectFreecellCommand?.Execute(null);
        _keysService.SetViewType<SalesViewModel>();
    }
}
