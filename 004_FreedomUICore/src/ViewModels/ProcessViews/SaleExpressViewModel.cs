/*
 * Runs the express sale screen: sale rows live in SaleCollection and header data in SaleBind,
 * whose currency, box and shop start from the current settings in _variableService. Settings,
 * follow-up and finish screens are opened through navigation services. Results come back either by
 * callback or by a WeakReferenceMessenger handler registered under a token that this instance
 * creates. Finalizing picks the credit or cash finish screen from the operation type. The returned
 * result is turned into a SaleExpressDto, saved, and on success the sale is cleared and a print
 * prompt is shown. Keyboard shortcuts reach the same actions through the keys service subscription
 * made in the constructor.
 */
namespace Freedom.UICore.ViewModels.ProcessViews;

using AutoMapper;
using CommunityToolkit.Mvvm.DependencyInjection;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Core.AdvancedMethod;
using Freedom.Core.DTO;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Inteface;
using Freedom.UICore.Builder;
using Freedom.UICore.Enums;
using Freedom.UICore.Helper;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.InfoBarViews;
using Freedom.UICore.Views.ProcessViews;
using SQLite;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Utility.Langs;
using Utility.Models.EntityDto;
using Thread = System.Threading.Thread;

public class SaleExpressViewModel : SaleBaseViewModel {

    #region Constructors
    /// <summary>
    /// Handlers are attached to SaleCollection before AddInitialRows runs, so the rows added there
    /// already raise CollectionChanged into SaleCollection_CollectionChanged. The key subscription
    /// is made last, once SaleBind, the tokens and the scale setting are in place.
    /// </summary>
    public SaleExpressViewModel(ISaleRepository saleRepository, ISaleReport saleReport, IComponentNavigationService componentNavigationService, ISWFSalePrintService sWFSalePrintService) {
        PageTitle = new PageTitle(Lang.SaleExpress, MaterialDesignIcons.CartOutline);
        _componentNavigationService = componentNavigationService;
        _saleRepository = saleRepository;
        _saleReport = saleReport;

        AddRowCommand = new RelayCommand(AddRow);
        CancelCommand = new RelayCommand(CancelSale);
        CustomerCommand = new RelayCommand(CustomerSearch<SaleExpressView>);
        DeleteRowCommand = new RelayCommand<SaleItemBind>(DeleteRow);
        FollowSaleCommand = new RelayCommand(FollowSale);
        PersonCommand = new RelayCommand(SearchPerson<SaleExpressView>);
        PriceLevelCommand = new RelayCommand(PriceLevel);
        SaleInvoicesViewCommand = new RelayCommand(ViewSaleInvoices<SaleExpressView>);
        SaveCommand = new RelayCommand(FinalizeSale);
        SearchProductCommand = new RelayCommand(SearchProduct<SaleExpressView>);
        SettingCommand = new RelayCommand(Setting);
        // The lambda passes the same SubTotal > 0 row filter that FinalizeSale and
        // CreateSaleExpressDto use to decide which rows count as sold.
        StopSaleCommand = new RelayCommand(() => StopSale(saleType.express, x => x.SubTotal > 0));

        SaleCollection = [];
        SaleBind = new();
        PersonBind = new();

        _insertPath = _prefix + _version + "/sales/express";
        // SaleBind takes its starting currency, exchange rate, box and shop from the current
        // values held by _variableService; Setting can later replace the currency fields.
        SaleBind.MoneySymbol = _variableService.MoneyRTO.Symbol;
        SaleBind.MoneyName = _variableService.MoneyRTO.Name;
        SaleBind.MoneyId = _variableService.MoneyRTO.Id;
        SaleBind.Exchange = _variableService.MoneyRTO.Exchange;
        SaleBind.BoxId = _variableService.BoxRTO.Id;
        SaleBind.ShopId = _variableService.ShopRTO.Id;
        SaleBind.MoneyReference1 = "DOLLAR";
        SaleBind.MoneyReference2 = "PESO";
        SaleBind.MoneyReference3 = "REAL";
        // Each token is a fresh GUID per instance, so a reply sent on it reaches only the handler
        // this instance registered for that flow.
        _productToken = Guid.NewGuid().ToString();
        _customerToken = Guid.NewGuid().ToString();
        _personToken = Guid.NewGuid().ToString();
        _saleCashFinishToken = Guid.NewGuid().ToString();
        _saleCreditFinishToken = Guid.NewGuid().ToString();
        _settingToken = Guid.NewGuid().ToString();
        _infoBarPrintToken = Guid.NewGuid().ToString();
        SaleCollection.CollectionChanged += SaleCollection_CollectionChanged;
        SaleCollection.ItemChanged += SaleCollection_ItemChanged;
        AddInitialRows();
        _sWFSalePrintService = sWFSalePrintService;
        GetDefaultCustomer();

        ScaleWeightSetting = new ScaleWeightSettingBind();
        GetScaleWeightSetting();

        _keysService.Subscribe<SaleExpressViewModel>(_keysService_PressKey);
    }
    #endregion Constructors

    #region Methods
    /// <summary>
    /// Setting returns early while any row is populated, so the currency and exchange rate cannot
    /// change under rows that have already been entered.
    /// </summary>
    private void Setting() {
        if (SaleCollection.AsQueryable().Where(x => x.IsPopulate).Any()) {
            _statusNotifyService.ShowWarning(Lang.GridContainsRecords);
            return;
        }

        // Only the first MoneyBind in the message is used. On a credit sale the chosen currency
        // must equal the current MoneyId; otherwise an error is shown and SaleBind is left
        // unchanged. On success every currency field is copied, and shop and box are refreshed
        // from _variableService.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<MoneyBind>, string>(WeakReferenceMessenger.Default, this, _settingToken, (r, m) => {
            var moneyBind = m.Value.FirstOrDefault();
            if (moneyBind != null) {
                if (SaleBind.OperationTypeId == _variableService.SaleSettingRTO.OperTypeIdCreditSale) {
                    if (SaleBind.MoneyId != moneyBind.Id) {
                        _statusNotifyService.ShowError(Lang.CustomerCurrencyIsInvalid);
                        return;
                    }
                }
                SaleBind.MoneyId = moneyBind.Id;
                SaleBind.MoneyName = moneyBind.Name;
                SaleBind.MoneyId = moneyBind.Id;
                SaleBind.MoneySymbol = moneyBind.Symbol;
                SaleBind.MoneyName = moneyBind.Name;
                SaleBind.Exchange = moneyBind.Exchange;
                SaleBind.DecimalPlaces = moneyBind.DecimalPlaces;
                SaleBind.ShopId = _variableService.ShopRTO.Id;
                SaleBind.BoxId = _variableService.BoxRTO.Id;
            }
        });
        // The modal gets the current MoneyId as its condition and _settingToken as the token to
        // reply on, which matches the handler registered just above.
        _modalNavigationService
            .HavingParameter((x) => x
            .SetCondition(SaleBind.MoneyId)
            .SetMessageToken(_settingToken))
            .NavigateModal<SaleSettingView>();
    }

    /// <summary>
    /// The tuple carries the sale's currency id and this view's name; the chosen stored sale comes
    /// back through FollowSaleCallback, not through the messenger.
    /// </summary>
    private void FollowSale() {
        Tuple<int, string> followResult = new(SaleBind.MoneyId, nameof(SaleExpressView));
        _modalNavigationService
            .HavingParameter((x) => x
            .SetCondition(followResult)
            .SetCallBack(FollowSaleCallback))
        .NavigateModal<FollowSalesView>();
    }

    /// <summary>
    /// A stored sale is loaded only when the callback value is a SaleStoreBind. Focus returns to
    /// the free cell in every case, including a cancelled or unexpected result.
    /// </summary>
    private void FollowSaleCallback(object salestore) {
        if (salestore is SaleStoreBind saleStoreBind) {
            LoadFollowSale(saleType.express, saleStoreBind);
        }
        SelectFreecellCommand?.Execute(null);
    }

    /// <summary>
    /// Nothing happens when no row has a SubTotal above zero. Otherwise a sale whose
    /// OperationTypeId equals the configured credit operation type goes to the payment calculator,
    /// and every other type goes to the cash finish screen.
    /// </summary>
    private void FinalizeSale() {
        List<SaleItemBind> saleItemPopulate = [.. SaleCollection.Where(x => x.SubTotal > 0)];
        if (saleItemPopulate.Count <= 0)
            return;

        if (SaleBind.OperationTypeId == _variableService.SaleSettingRTO.OperTypeIdCreditSale) {
            FinishSaleCredit();
        } else {
            FinishSaleCash();
        }
    }

    private void FinishSaleCredit() {
        // After a successful save the handler clears the sale, shows success, waits 500 ms, then
        // offers printing. It uses the SerialId already held in the DTO, so ClearSale does not
        // affect which sale is printed. When the save fails, nothing is cleared and no message is
        // shown here.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PayOffCalculatorResult>, string>(WeakReferenceMessenger.Default, this, _saleCreditFinishToken, async (r, m) => {
            var model = m.Value.FirstOrDefault();
            if (model != null) {
                SaleExpressDto saleExpressDto = CreateSaleExpressDto(model);
                var saveResp = await SaveSale(saleExpressDto);
                if (saveResp) {
                    ClearSale();
                    _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
                    await Task.Delay(500);
                    ShowPrintMesaage<SaleExpressView>(saleExpressDto.SerialId);
                }
            }
        });
        // The calculator gets the return view, no practical limit on selected items
        // (int.MaxValue), the reply token and the calculator model from GetPayoffCalculator.
        _navigationService
            .HavingParameter((x) => x
            .SetViewGoBack(typeof(SaleExpressView))
            .SetMaxItemSelect(int.MaxValue)
            .SetMessageToken(_saleCreditFinishToken)
            .SetPassObject(GetPayoffCalculator()))
            .Navigate<PayOffCalculatorView>();
    }

    private void FinishSaleCash() {
        // Same sequence as the credit handler, with an extra guard that aborts with an error when
        // the built DTO is null.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<SaleCashFinish>, string>(WeakReferenceMessenger.Default, this, _saleCashFinishToken, async (r, m) => {
            var model = m.Value.FirstOrDefault();
            if (model != null) {
                SaleExpressDto saleExpressDto = CreateSaleExpressDto(model);
                if (saleExpressDto == null) {
                    _statusNotifyService.ShowError("saleDto is null, process aborted.");
                    return;
                }
                var saveResp = await SaveSale(saleExpressDto);
                if (saveResp) {
                    ClearSale();
                    _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
                    await Task.Delay(500);
                    ShowPrintMesaage<SaleExpressView>(saleExpressDto.SerialId);
                }
            }
        });
        // The cash finish model is built before navigating and passed as the object for
        // SaleFinishView to work on.
        var test = CreateSaleCashFishModel();
        _navigationService
             .HavingParameter((x) => x
             .SetViewGoBack(typeof(SaleExpressView))
             .SetMessageToken(_saleCashFinishToken)
             .SetPassObject(test))
         .Navigate<SaleFinishView>();
    }

    /// <summary>
    /// Header totals are summed over rows with SubTotal above zero. For example, one row with
    /// CostPrice 4, SalePrice 10, Discount 1 and Quantity 3 gives TotalCost 12, TotalGross 30 and
    /// TotalDiscount 3. TotalNet and TotalTax add each row's SubTotal and TaxIvaValue as they
    /// stand. Ids are zero, SerialId is a new GUID and SalesDate is UTC.
    /// </summary>
    private SaleExpressDto CreateSaleExpressDto(Object finishResult) {
        var saleDto = new SaleExpressDto {
            Id = 0,
            SalesDate = DateTime.UtcNow,
            BoxId = SaleBind.BoxId,
            ShopId = SaleBind.ShopId,
            TenantId = _variableService.CompanyRTO.Id,
            EmployeeId = _variableService.EmployeeRTO.Id,
            MoneyId = SaleBind.MoneyId,
            Exchange = SaleBind.Exchange,
            OperationTypeId = SaleBind.OperationTypeId,
            CustomerAccountId = SaleBind.CustomerAccountId,
            CustomerId = SaleBind.CustomerId,
            PersonId = SaleBind.PersonId,
            Invoice = null,
            SerialId = Guid.NewGuid(),
            UserId = _variableService.UserRTO.Id,
            Status = true,
            TotalCost = SaleCollection.Where(x => x.SubTotal > 0).Sum(x => x.CostPrice * x.Quantity),
            TotalDiscount = SaleCollection.Where(x => x.SubTotal > 0).Sum(x => x.Discount * x.Quantity),
            TotalGross = SaleCollection.Where(x => x.SubTotal > 0).Sum(x => x.SalePrice * x.Quantity),
            TotalNet = SaleCollection.Where(x => x.SubTotal > 0).Sum(x => x.SubTotal),
            TotalTax = SaleCollection.Where(x => x.SubTotal > 0).Sum(x => x.TaxIvaValue),
        };

        // The shop rule decides whether rows of the same product become one detail line or one
        // line each. In the ungrouped branch Where and Select are deferred over a snapshot list,
        // so the details are built when the DTO is enumerated, from the row values at that moment.
        if (_variableService.ShopRuleRTO.IsGroupSaleItems) {
            saleDto.SaleExpressDetailDtos = CreateSaleExpressDetailDto(SaleCollection);
        } else {
            saleDto.SaleExpressDetailDtos = SaleCollection.ToList().Where(x => x.SubTotal > 0).Select(x => CreateSaleExpressDetailDto(x));
        }
        // Only a credit result adds fee lines: each payment schedule entry becomes a SaleFeesDto
        // with the sale's customer and currency, the entry's expiry and amount, and its fee
        // number. Convert.ToByte throws OverflowException when a fee number is outside 0 to 255.
        if (finishResult is PayOffCalculatorResult model) {
            saleDto.SaleFeesDtos = model.PaymentSchedules.Select(x => new SaleFeesDto() {
                CustomerAccountId = SaleBind.CustomerAccountId,
                CustomerId = SaleBind.CustomerId,
                Exchange = SaleBind.Exchange,
                MoneyId = SaleBind.MoneyId,
                SaleId = 0,
                Status = true,
                PromissoryNote = 0,
                Expirate = x.Expire,
                Id = 0,
                Feesvalue = x.Amount,
                NumberFees = Convert.ToByte(x.Fee)
            });
            // An authorization record is attached only when both the authorized staff id and the
            // authorizing officer id are positive.
            if (model.AuthorizedStafId > 0 && model.AuthorizingOfficerId > 0) {
                saleDto.SaleAuthorizeDto = new() {
                    AuthorizedStaffId = model.AuthorizedStafId,
                    AuthorizingOfficerId = model.AuthorizingOfficerId,
                    TenantId = _variableService.CompanyRTO.Id,
                    SaleId = 0,
                    Id = 0
                };
            }
        }

        // For a cash result no fee lines or authorization are set, so those properties keep their
        // defaults.
        return saleDto;
    }

    /// <summary>
    /// Rows are grouped per product: quantities and tax values are summed and prices averaged
    /// weighted by quantity. For example, rows of 2 at 10 and 3 at 12 give Quantity 5 and
    /// GrossPrice 11.2. The discount rate is the group's discount in percent of its gross amount.
    /// This path filters on IsPopulate rather than on SubTotal.
    /// </summary>
    private IEnumerable<SaleExpressDetailDto> CreateSaleExpressDetailDto(ObservableCollectionPlus<SaleItemBind> saleCollection) {
        // Code and Description come from the first row of each group. TaxRate is a plain average
        // that ignores quantity: rows taxed at 10 and 20 give 15 whether their quantities are 1
        // and 9 or 5 and 5.
        List<SaleExpressDetailDto> result = [.. saleCollection
            .Where(x => x.IsPopulate & x.ProductId > 0)
            .GroupBy(sd => sd.ProductId)
            .Select(x =>
                new SaleExpressDetailDto() {
                    Code = x.FirstOrDefault().Code,
                    Description = x.FirstOrDefault().Name,
                    CostPrice = QuantityWeightedAverage(x, a => a.CostPrice),
                    Discount = QuantityWeightedAverage(x, a => a.Discount),
                    DiscountRate = GroupDiscountRate(x),
                    GrossPrice = QuantityWeightedAverage(x, a => a.SalePrice),
                    NetPrice = QuantityWeightedAverage(x, a => a.SalePrice - a.Discount),
                    ProductId = x.Key,
                    Quantity = x.Sum(s => s.Quantity),
                    SaleId = 0,
                    SaleDetailId = 0,
                    TaxRate = x.Average(a => a.TaxRate),
                    TaxValue = x.Sum(a => a.TaxIvaValue)
                }
        )];
        // Rows with ProductId 0 cannot be grouped by product, so each one becomes its own detail
        // and is appended after the grouped lines. AddRange enumerates the deferred query
        // immediately.
        IEnumerable<SaleExpressDetailDto> aux = saleCollection
            .Where(x => x.IsPopulate & x.ProductId == 0)
            .Select(x => CreateSaleExpressDetailDto(x));
        result.AddRange(aux);

        return result;
    }

    /// <summary>
    /// One row maps to one detail without aggregation. NetPrice is the unit price less the unit
    /// discount; for example, SalePrice 10 and Discount 1 give 9. DiscountRate is copied from the
    /// row's DiscountPercent.
    /// </summary>
    private SaleExpressDetailDto CreateSaleExpressDetailDto(SaleItemBind saleItem) {
        var result = new SaleExpressDetailDto() {
            Code = saleItem.Code,
            Description = saleItem.Name,
            CostPrice = saleItem.CostPrice,
            Discount = saleItem.Discount,
            DiscountRate = saleItem.DiscountPercent,
            GrossPrice = saleItem.SalePrice,
            NetPrice = saleItem.SalePrice - saleItem.Discount,
            ProductId = saleItem.ProductId,
            Quantity = saleItem.Quantity,
            SaleId = 0,
            SaleDetailId = 0,
            TaxRate = saleItem.TaxRate,
            TaxValue = saleItem.TaxIvaValue,
        };
        return result;
    }

    /// <summary>
    /// Only the keys with a call in their case act: Alt_D, F1, F3 to F7, F10, F12 and Ctrl_L. The
    /// others fall through with no effect. F6 goes through StopSaleCommand so it uses the same row
    /// filter as the button.
    /// </summary>
    private void _keysService_PressKey(Keys keys) {
        switch (keys) {
            case Keys.Esc:
                break;
            case Keys.Alt_D:
                CancelSale();
                break;
            case Keys.Alt_A:
                break;
            case Keys.Alt_B:
                break;
            case Keys.Alt_C:
                break;
            case Keys.F1:
                SearchProduct<SaleExpressView>();
                break;
            case Keys.F2:
                break;
            case Keys.F3:
                Setting();
                break;
            case Keys.F4:
                SearchPerson<SaleExpressView>();
                break;
            case Keys.F5:
                CustomerSearch<SaleExpressView>();
                break;
            case Keys.F6:
                StopSaleCommand.Execute(null);
                break;
            case Keys.F7:
                FollowSale();
                break;
            case Keys.F8:
                break;
            case Keys.F9:
                break;
            case Keys.F10:
                ViewSaleInvoices<SaleExpressView>();
                break;
            case Keys.F11:
                break;
            case Keys.F12:
                FinalizeSale();
                break;
            case Keys.Ctrl_L:
                PriceLevel();
                break;
        }
    }

    /// <summary>
    /// The base handler runs first. Then the page title is set, focus goes to the free cell, and
    /// this view model type is set as the key service's current view type.
    /// </summary>
    public override void OnNavigateToAsync(object? parameter) {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
        SelectFreecellCommand?.Execute(null);
        _keysService.SetViewType<SaleExpressViewModel>();
    }
    #endregion
}
