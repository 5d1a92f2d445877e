/*
 * Keeps a point-of-sale sale in memory, with a header in SaleBind and a grid of rows in
 * SaleCollection, and turns it into a DTO that is posted to the server. The grid is filled with
 * 200 blank rows. IsPopulate marks the rows that hold a product, and only those rows reach
 * CreateSaleDto. Searches for customers, persons, products, parked sales and the print menu each
 * register a messenger handler under a per-instance token, then navigate to a view that replies on
 * that token. Parked sales are stored locally as JSON through the sale repository, and the stored
 * record is deleted when the sale is resumed. The grid handlers share the edited cell's column and
 * row in fields, so that Enter moves focus through the code, quantity and price columns.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Frontend.Models.AllPurpose;
using System.Text.Json;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Helper;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views;
using Freedom.UICore.Views.InfoBarViews;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.ReportViews;
using Freedom.UICore.Views.SearchViews;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows;
using Freedom.Utility.Langs;
using System.Collections.Specialized;
using Freedom.Utility.Models.EntityRTO;
using System.ComponentModel;
using System.Drawing.Printing;
using System.Linq.Expressions;
using Freedom.Utility.Models.EntityRPT;
using Freedom.UICore.Interface;
using Freedom.Core.AdvancedMethod;
using Freedom.UICore.Builder;
using Freedom.Utility;
using Freedom.Core.Enums;
using Freedom.Core;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Utility.Models.EntityDto;

namespace Freedom.UICore.ViewModels.ProcessViews;

/// <summary>
/// Commands and content controls are only declared here and never assigned in this class.
/// SelectFreecellCommand is always called with a null-conditional, so it may be left unset.
/// </summary>
public class SaleBaseViewModel : BaseViewModel
{
    /// <summary>
    /// Services for printing, parked-sale storage and info-bar navigation; they are public fields
    /// that this class reads but never assigns.
    /// </summary>
    public IPrintDialogService _printDialogService;
    public ISaleReport _saleReport;
    public ISaleRepository _saleRepository;
    public IComponentNavigationService _componentNavigationService;
    public ISWFSalePrintService _sWFSalePrintService;
    /// <summary>
    /// Route segments. The ones with a leading slash are appended directly, and the bare ones
    /// follow an explicit slash in the interpolated paths.
    /// </summary>
    public readonly string _products = "/products";
    public readonly string _saleitem = "/saleitem";
    public readonly string _code = "/code";
    public readonly string _pricelevel = "/pricelevel";
    public readonly string _item = "item";
    public readonly string _salesetting = "salesetting";
    public readonly string _money = "money";
    public readonly string _rto = "rto";
    public readonly string _shop = "shop";
    public readonly string _scaleweightsetting = "scaleweightsetting";
    /// <summary>
    /// Price level that the grid's Enter handler passes to GetProductByCode; it starts at 1 and
    /// nothing in this class changes it.
    /// </summary>
    public int pricelevel = 1;

    private ObservableCollectionPlus<SaleItemBind> _saleCollection;

    private SaleBind _saleBind;

    private PersonBind _personBind;
    private CustomerAccountBind _CustomerAccountBind;

    /// <summary>
    /// Each token is a fresh GUID per instance, so a reply from a search or menu view reaches only
    /// the handler that this view model registered under the same token.
    /// </summary>
    public string _productToken = Guid.NewGuid().ToString();
    public string _customerToken = Guid.NewGuid().ToString();
    public string _personToken = Guid.NewGuid().ToString();
    public string _saleCashFinishToken = Guid.NewGuid().ToString();
    public string _saleCreditFinishToken = Guid.NewGuid().ToString();
    public string _settingToken = Guid.NewGuid().ToString();
    public string _infoBarTopToken = Guid.NewGuid().ToString();
    public string _infoBarPrintToken = Guid.NewGuid().ToString();
    /// <summary>
    /// Starts empty; SaveSale posts to whatever this holds at the time of the call.
    /// </summary>
    public string _insertPath = "";
    public string _quickProductToken = Guid.NewGuid().ToString();

    public ICommand AddRowCommand { get; set; }
    public ICommand DeleteRowCommand { get; set; }
    public ICommand SearchProductCommand { get; set; }
    public ICommand CancelCommand { get; set; }
    public ICommand PersonCommand { get; set; }
    public ICommand PriceLevelCommand { get; set; }
    public ICommand CustomerCommand { get; set; }
    public ICommand StopSaleCommand { get; set; }
    public ICommand ProductQuickCommand { get; set; }
    public ICommand FollowSaleCommand { get; set; }
    public ICommand SaleInvoicesViewCommand { get; set; }
    public ICommand SaveCommand { get; set; }
    public ICommand SettingCommand { get; set; }
    public ICommand AlterStockCommand { get; set; }
    public ICommand SelectFreecellCommand { get; set; }
    public ICommand FractionalSaleCommand { get; set; }
    public ICommand DataGridKeyEventArgsCommand { get; set; }

    /// <summary>
    /// Info-bar hosts. The reply handlers close a bar by setting its Content to null.
    /// </summary>
    public ContentControl InfoBarContentControl { get; set; }
    public ContentControl InfoBarTopContentControl { get; set; }

    #region Property's

    public ObservableCollectionPlus<SaleItemBind> SaleCollection
    {
        get => _saleCollection;
        set => SetProperty(ref _saleCollection, value);
    }

    public CustomerAccountBind CustomerAccountBind
    {
        get => _CustomerAccountBind;
        set => SetProperty(ref _CustomerAccountBind, value);
    }

    public PersonBind PersonBind
    {
        get => _personBind;
        set => SetProperty(ref _personBind, value);
    }

    public SaleBind SaleBind
    {
        get => _saleBind;
        set => SetProperty(ref _saleBind, value);
    }


    /// <summary>
    /// Set by GetDefaultCustomer. ClearSale, CustomerSearch and SearchPerson read the copy kept in
    /// _variableService instead.
    /// </summary>
    public SaleSettingRTO SaleSettingRTO { get; set; }
    /// <summary>
    /// Null until GetScaleWeightSetting loads it. While it is null, GetProductByCode treats every
    /// code as a plain product code.
    /// </summary>
    public ScaleWeightSettingBind ScaleWeightSetting { get; set; }
    #endregion


    /// <summary>
    /// Resumes a parked sale. If any row has a positive subtotal, the current sale is parked first.
    /// The header and rows are then replaced from the stored JSON, and the stored record is
    /// deleted.
    /// </summary>
    public void LoadFollowSale(saleType saletype, SaleStoreBind model)
    {

        if (model != null)
        {
            // StopSale also runs ClearSale, so the grid is emptied before the stored rows are
            // added.
            if (SaleCollection.Count(x => x.SubTotal > 0) > 0)
                StopSale(saletype, x => x.SubTotal > 0);
            // Same options as StopSale uses when it writes the record.
            var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

            SaleBind = JsonSerializer.Deserialize<SaleBind>(model.JsonModel, options);
            var sales = JsonSerializer.Deserialize<List<SaleItemBind>>(model.JsonDetails, options);
            if (sales != null)
            {
                SaleCollection.Clear();
                SaleCollection.AddRange(sales);
            }
            // Pads the grid up to 200 rows. For example, 3 stored rows get 197 blank rows. With
            // 200 or more stored rows the count is zero or negative, and no rows are added.
            var rowsCount = 200 - sales.Count;
            for (var i = 0; i < rowsCount; i++)
            {
                SaleCollection.Add(new SaleItemBind
                {
                    Id = Guid.NewGuid(),
                });
            }
            // Removes the local record once its data is back in the grid.
            _saleRepository.Delete(model.Id);
        }
    }

    /// <summary>
    /// Registers a handler on the settings token and does not navigate itself. A SaleStoreBind
    /// reply runs the same restore as LoadFollowSale. Any reply closes the info bar and moves focus
    /// to a free cell.
    /// </summary>
    public void FollowSale<T>(saleType saletype, Expression<Func<SaleItemBind, bool>> predicate = null) where T : class
    {
        WeakMessengerPlus.RegisterPlus<InfoBarSendMessage, string>(WeakReferenceMessenger.Default, this, _settingToken, (r, m) =>
        {
            if (m.Value is SaleStoreBind model)
            {
                // The caller's predicate only decides whether to park. The rows that get parked
                // are always the ones with a positive subtotal.
                if (SaleCollection.AsQueryable().Where(predicate).Count() > 0)
                    StopSale(saletype, x => x.SubTotal > 0);
                var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };

                SaleBind = JsonSerializer.Deserialize<SaleBind>(model.JsonModel, options);
                var sales = JsonSerializer.Deserialize<List<SaleItemBind>>(model.JsonDetails, options);
                if (sales != null)
                {
                    SaleCollection.Clear();
                    SaleCollection.AddRange(sales);
                }
                var rowsCount = 200 - sales.Count;
                for (var i = 0; i < rowsCount; i++)
                {
                    SaleCollection.Add(new SaleItemBind
                    {
                        Id = Guid.NewGuid()
                    });
                }
                _saleRepository.Delete(model.Id);
            }
            // Runs for every reply, including replies that are not a SaleStoreBind, so the bar
            // always closes.
            InfoBarContentControl.Content = null;
            SelectFreecellCommand?.Execute(null);
        });
    }

    /// <summary>
    /// Parks the current sale. The rows that match the predicate and the header are serialized into
    /// a SaleStore record, flagged express when saletype is express. The record is inserted locally
    /// and the grid is reset. When no row matches, nothing is stored or cleared.
    /// </summary>
    public void StopSale(saleType saletype, Expression<Func<SaleItemBind, bool>> predicate = null)
    {
        var list = SaleCollection.AsQueryable().Where(predicate).ToList();
        if (list == null) return;
        if (list.Count == 0) return;

        var options = new JsonSerializerOptions { PropertyNameCaseInsensitive = true };
        // The header and the rows are kept as two separate JSON strings, read back later as
        // JsonModel and JsonDetails.
        var jsonMasterString = JsonSerializer.Serialize(SaleBind, options);
        var jsonDetailString = JsonSerializer.Serialize(list, options);

        // Customer, money, total and box are copied out of the header next to the JSON. SaleDate
        // uses local time.
        var model = new SaleStore
        {
            CustomerName = SaleBind.CustomerName,
            Id = Guid.NewGuid(),
            IsExpress = saletype == saleType.express,
            JsonDetails = jsonDetailString,
            JsonModel = jsonMasterString,
            MoneyId = SaleBind.MoneyId,
            MoneyName = SaleBind.MoneyName,
            Ruc = SaleBind.CustomerRuc,
            SaleDate = DateTime.Now,
            Total = SaleBind.TotalInvoice,
            BoxId = SaleBind.BoxId,
            UserId = _variableService.UserRTO.Id,
            BoxName = _variableService.BoxRTO.Name,
        };

        _saleRepository.Insert(model);
        // Resets the customer and the operation type to their defaults as well as the rows.
        ClearSale();

    }

    /// <summary>
    /// Loads the sale settings for one currency. Unlike the other loaders it throws instead of
    /// showing a notice. No connection raises an exception before IsBusy is touched, and any
    /// failure in the request is rethrown with the same message after IsBusy is reset.
    /// </summary>
    public async Task<SaleSettingRTO> GetSaleSetting(int moneyId, string token, CancellationToken cancellationToken)
    {
        if (!_networkService.CheckIfInternet())
        {
            throw new Exception(Lang.CheckInternetConnection);
        }

        try
        {
            IsBusy = true;
            // For example, moneyId 2 gives a route ending in /salesetting/money/2/rto.
            var path = $"{_prefix}{_version}/{_salesetting}/{_money}/{moneyId}/{_rto}";

            var resp = await _apiService.GetEntityAsync<SaleSettingRTO>(path, token, cancellationToken);

            IsBusy = false;
            return resp;
        }
        catch (Exception e)
        {
            IsBusy = false;
            throw new Exception(e.Message, e);
        }
    }

    /// <summary>
    /// Opens the print menu in the top info bar for a saved sale. The reply handler is registered
    /// before navigation. The menu's reply closes the bar, prints the chosen document, and points
    /// the key service at the sales or express view model depending on T.
    /// </summary>
    public async void ShowPrintMesaage<T>(Guid saleId) where T : class
    {
        WeakMessengerPlus.RegisterPlus<InfoBarSendMessage, string>(WeakReferenceMessenger.Default, this, _infoBarPrintToken, (r, m) =>
        {
            InfoBarTopContentControl.Content = null;
            if (m.Value is Tuple<string> tuple)
            {
                // "Invoice" and "InternalControl" are the only choices that print. Any other value,
                // an empty one included, only closes the menu.
                switch (tuple.Item1)
                {
                    case "Invoice":
                        PrintInvoice(saleId);
                        break;
                    case "InternalControl":
                        PrintInternalControl(saleId);
                        break;
                    default:
                        break;
                }
            }
                // Runs for every reply, even one that is not a Tuple<string>. When T is SalesView,
                // SalesViewModel is chosen; any other T chooses SaleExpressViewModel.
                if (typeof(T) == typeof(SalesView))
                {
                    _keysService.SetViewType<SalesViewModel>();
                }
                else
                {
                    _keysService.SetViewType<SaleExpressViewModel>();
                }

        }
        );

        await Task.Delay(300);

        // The menu's go-back target is always SalesView, whatever T is.
        _componentNavigationService.SetContentControlName("InfoBarTopContentControl")
        .HavingParameter(x => x.SetMessageToken(_infoBarPrintToken).SetViewGoBack(typeof(SalesView)))
        .Navigate<SalePrintMenuView>();
    }

    /// <summary>
    /// Fetches the sale's report rows by serial and prints them in the internal-control format set
    /// in the POS settings. Format id 0 shows an error and prints nothing. Errors from the request
    /// or the printer are shown rather than thrown, which matters because the method is async void.
    /// </summary>
    public async void PrintInternalControl(Guid saleId)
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
            var posDocumentId = _variableService.PosSetting.PosDocumentId;
            // Unlike the invoice route, this one carries no POS document id.
            var path = $"{_prefix}{_version}/Sales/invoice/serial/{saleId}";
            var saleRPTs = await _apiService.GetListAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);

            IsBusy = false;
            if (_variableService.PosSetting.PrintFormatControlInternoId == 0)
            {
                _statusNotifyService.ShowError("Se Requiere implementar Print Format Setting");
                return;
            }
            var printerName = _variableService.PosSetting.SaleNotePrinter;
            // The stored id is cast straight to the enum. A value that matches no case falls
            // through the switch, and nothing is printed.
            var enumPrint = (EnumPrintFormatInternalControl)_variableService.PosSetting.PrintFormatControlInternoId;
            switch (enumPrint)
            {
                case EnumPrintFormatInternalControl.Matrix24Row:
                    _statusNotifyService.ShowError("formato de impresion en construccion");
                    break;
                case EnumPrintFormatInternalControl.Matrix24DualRow:

                    // Only this format builds a PrintDocument and prints it directly. The other
                    // formats hand the rows to the sale report service.
                    PrintDocument printDocument = _sWFSalePrintService.InternalControlDual(printerName, saleRPTs.ToList(), _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);
                    printDocument.PrinterSettings.PrinterName = printerName;
                    printDocument.Print();

                    break;

                case EnumPrintFormatInternalControl.Thermal48Col:

                    _saleReport.PrintSaleTicketThermal48Col(printerName, saleRPTs.ToList());
                    break;

                case EnumPrintFormatInternalControl.Matrix40Col:

                    _saleReport.PrintSaleTicketMatrix40Col(printerName, saleRPTs.ToList());
                    break;

            }

        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
        }
        finally
        {
            // Runs on every path inside the try, including the early return for format 0.
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Follows the same flow as PrintInternalControl. The route includes the POS document id, and
    /// the invoice printer and invoice format settings are used.
    /// </summary>
    public async void PrintInvoice(Guid saleId)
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
            var posDocumentId = _variableService.PosSetting.PosDocumentId;
            // For example, POS document 3 gives .../Sales/invoice/posDocumentId/3/serial/{saleId}.
            var path = $"{_prefix}{_version}/Sales/invoice/posDocumentId/{posDocumentId}/serial/{saleId}";
            var saleRPTs = await _apiService.GetListAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);

            IsBusy = false;
            var printerName = _variableService.PosSetting.InvoicePrinter;
            if (_variableService.PosSetting.PrintFormatInvoiceId == 0)
            {
                _statusNotifyService.ShowError("Se Requiere implementar Print Format Setting");
                return;
            }
            var enumPrint = (EnumPrintFormatInvoice)_variableService.PosSetting.PrintFormatInvoiceId;
            switch (enumPrint)
            {
                case EnumPrintFormatInvoice.Matrix24Row:
                    _saleReport.PrintSaleMatrixInvoice(printerName, saleRPTs.ToList());
                    break;
                case EnumPrintFormatInvoice.Matrix24RowSimulator:
                    _statusNotifyService.ShowError("formato de impresion en construccion");
                    break;
                case EnumPrintFormatInvoice.Thermal48Col:
                    _saleReport.PrintSaleTicketThermal48Col(printerName, saleRPTs.ToList());
                    break;
                case EnumPrintFormatInvoice.Matrix40Col:
                    _saleReport.PrintSaleTicketMatrix40Col(printerName, saleRPTs.ToList());
                    break;
                default:
                    break;
            }

        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Posts the DTO to _insertPath and returns the API's result. No connection gives a warning and
    /// false. Any exception is shown and also returns false, so callers only ever see a bool.
    /// </summary>
    public async Task<bool> SaveSale<T>(T saleDto) where T : class
    {

        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return false;
        }

        try
        {
            IsBusy = true;
            // The token source lives in the shared _cancelTokenSource field. It is replaced on
            // each call, limited by the configured timeout, and disposed in finally.
            _cancelTokenSource = new();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            var response = await _apiService.PostAsync<T>(_insertPath, saleDto, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;
            return response;
        }
        catch (Exception e)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(e.Message);
            return false;
        }
        finally
        {
            _cancelTokenSource.Dispose();
        }

    }

    /// <summary>
    /// Opens the sale list with T as the view to go back to.
    /// </summary>
    public void ViewSaleInvoices<T>() where T : class
    {
        _navigationService
            .HavingParameter(x => x.SetViewGoBack(typeof(T)))
            .Navigate<VisualizeSaleView>();

    }

    public void PriceLevel()
    {
        _statusNotifyService.ShowInformation("Price level not implement");
    }

    /// <summary>
    /// Opens the customer-account search for the sale's currency and applies the chosen account to
    /// the header. An account in another currency is still stored in CustomerAccountBind, but it
    /// only shows an error and leaves the header unchanged. Otherwise the customer fields are
    /// copied and the operation type is chosen and then loaded.
    /// </summary>
    public void CustomerSearch<T>() where T : class
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this, _customerToken, (r, m) =>
        {
            // Only the first selected item is used; an empty reply does nothing.
            var bind = m.Value.FirstOrDefault();
            if (bind != null)
            {
                CustomerAccountBind = bind;
                if (CustomerAccountBind.MoneyId != SaleBind.MoneyId)
                {
                    _statusNotifyService.ShowError(Lang.CustomerCurrencyIsInvalid);
                    return;
                }
                SaleBind.CustomerName = CustomerAccountBind.CustomerFullName;
                SaleBind.CustomerRuc = CustomerAccountBind.Ruc;
                SaleBind.CustomerAccountName = CustomerAccountBind.Name;
                // The credit limit is stored as text with two decimals. For example, 1500 becomes
                // "1,500.00" under an English culture.
                SaleBind.CreditLimit = CustomerAccountBind.CreditLimit.ToString("N2");
                SaleBind.CustomerId = CustomerAccountBind.CustomerId;
                SaleBind.CustomerAccountId = CustomerAccountBind.Id;
                SaleBind.PersonId = _variableService.SaleSettingRTO.PersonId;
                var opCash = _variableService.SaleSettingRTO.OperTypeIdCashSale;
                var opCredit = _variableService.SaleSettingRTO.OperTypeIdCreditSale;
                var customer = _variableService.SaleSettingRTO.CustomerId;
                SaleBind.PersonId = _variableService.SaleSettingRTO.PersonId;

                // The default customer from the sale settings gets the cash operation type. Any
                // other customer gets the credit one.
                var operationType = customer == CustomerAccountBind.CustomerId ? opCash : opCredit;

                 // Not awaited. The handler returns before the operation type's name and id
                 // arrive.
                 GetOperationType(operationType);

            }
        });

        // Passes the sale's currency to the search view.
        var request = new CustomerRequestCondition()
        {
            GoBackOnSelect = true,
            IsRequest = true,
            MoneyId = SaleBind.MoneyId
        };
        _navigationService
            .HavingParameter(x => x.SetViewGoBack(typeof(T)).SetMessageToken(_customerToken).SetReloadOnNavigate().SetCondition(request))
            .Navigate<CustomerAccountSearchView>();
    }

    /// <summary>
    /// Picks a person for a cash sale. While the credit operation type is set, it is refused with
    /// an error. The chosen fields are copied into the existing PersonBind, so it must already be
    /// non-null. The header then shows the person, while the customer and account go back to the
    /// defaults.
    /// </summary>
    public void SearchPerson<T>() where T : class
    {
        if (SaleBind.OperationTypeId == _variableService.SaleSettingRTO.OperTypeIdCreditSale)
        {
            _statusNotifyService.ShowError(Lang.SelectionNotAllowed);
            return;
        }
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PersonBind>, string>(WeakReferenceMessenger.Default, this, _personToken, (r, m) =>
        {
            var bind = m.Value.FirstOrDefault();
            if (bind != null)
            {
                PersonBind.FullName = bind.FullName;
                PersonBind.Address = bind.Address;
                PersonBind.CardId = bind.CardId;
                PersonBind.PhoneNumber = bind.PhoneNumber;
                PersonBind.BirthDate = bind.BirthDate;
                PersonBind.TenantId = bind.TenantId;
                PersonBind.Id = bind.Id;
                PersonBind.EnrollmentDate = bind.EnrollmentDate;
                PersonBind.Email = bind.Email;
                SaleBind.CustomerName = PersonBind.FullName;
                SaleBind.CustomerRuc = PersonBind.CardId;
                SaleBind.PersonId = PersonBind.Id;
                SaleBind.CustomerAccountId = _variableService.SaleSettingRTO.CustomerAccountId;
                SaleBind.CustomerId = _variableService.SaleSettingRTO.CustomerId;

            }
        });

        _navigationService
            .HavingParameter(x => x.SetViewGoBack(typeof(T)).SetMessageToken(_personToken).SetCondition(true))
            .Navigate<PersonSearchView>();
    }

    /// <summary>
    /// Loads an operation type by id, maps it to OperationTypeBind and writes its name and id to
    /// the header. A failure is shown and leaves the header as it was.
    /// </summary>
    public async void GetOperationType(int operationTypeId)
    {

        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        // Created only after the connection check, so the early return leaves nothing to dispose.
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            IsBusy = true;
            var path = $"{_prefix}{_version}/OperationTypes/{operationTypeId}";
            var entity = await _apiService.GetEntityAsync<OperationTypeDto>
                                  (path, _variableService.Token, _cancelTokenSource.Token);
            var operationTypeBind = _mapper.Map<OperationTypeBind>(entity);
            SaleBind.OperationTypeName = operationTypeBind.Name;
            SaleBind.OperationTypeId = operationTypeBind.Id;
            IsBusy = false;
        }
        catch (System.Exception ex)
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
    /// Opens the product search. Each reply fills one blank row. GoBackOnSelect is false here,
    /// unlike in the customer search.
    /// </summary>
    public void SearchProduct<T>() where T : class
    {
        // The handler is async so that the currency can be switched before the row is filled.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<ProductMinBind>, string>(WeakReferenceMessenger.Default, this, _productToken, async (r, m) =>
        {
            var model = m.Value.FirstOrDefault();
            if (model != null)
            {
                await HandleMoneyUpdate(model);
                PopulateSaleCollection(model);
            }
        });
        var request = new ProductRequestCondition
        {
            GoBackOnSelect = false,
            CheckMoneyBeforeEnter = SaleCollection.Any(x => x.IsPopulate),
            CheckStockBeforeEnter = true,
            MoneyId = SaleBind.MoneyId
        };
        _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(T)).SetMessageToken(_productToken).SetReloadOnNavigate().SetPassObject(request))
            .Navigate<ProductSearchView>();
    }

    /// <summary>
    /// Switches the header to the product's currency when the two differ and a blank row exists. If
    /// the money lookup fails, the header keeps its currency.
    /// </summary>
    private async Task HandleMoneyUpdate(ProductMinBind model)
    {
        if (SaleCollection.Any(x => !x.IsPopulate) && model.MoneyId != SaleBind.MoneyId)
        {
            var money = await GetMoneyAsync(model.MoneyId);
            if (money is null) return;

            SaleBind.MoneySymbol = money.Symbol;
            SaleBind.MoneyId = money.Id;
            SaleBind.Exchange = money.Exchange;
            SaleBind.MoneyName = money.Name;
            SaleBind.DecimalPlaces = money.DecimalPlaces;
        }
    }

    /// <summary>
    /// Fills the first row without a product and stops. When every row already holds a product, the
    /// pick is dropped.
    /// </summary>
    private void PopulateSaleCollection(ProductMinBind model)
    {
        foreach (var item in SaleCollection)
        {
            if (!item.IsPopulate)
            {
                item.ProductId = model.Id;
                item.Code = model.Code;
                item.Name = model.Name;
                item.CostPrice = model.CostPrice;
                item.SalePrice = model.SalePrice;
                item.MaximumDiscount = model.MaxDiscount;
                item.TaxRate = model.TaxRate;
                item.MoneyId = model.MoneyId;
                item.UserId = _variableService.UserRTO.Id;
                item.DiscountPercent = 0;
                item.IsPopulate = true;
                item.Quantity = model.Quantity;
                // The row gets a new Id here, unlike rows filled through GetProductByCode.
                item.Id = Guid.NewGuid();
                item.MoneyId = item.MoneyId;
                item.CanSellBelowPrice = _variableService.UserSettingRTO.CanSellBelowPrice;
                item.SetOriginalSalePrice(model.SalePrice);
                break;
            }
        }
    }

    /// <summary>
    /// Returns null after showing the error when the request fails. HandleMoneyUpdate reads null as
    /// "keep the current currency".
    /// </summary>
    private async Task<MoneyDto> GetMoneyAsync(int moneyId)
    {
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            var path = $"{_prefix}{_version}/{_money}/{moneyId}";
            IsBusy = true;
            var money = await _apiService.GetEntityAsync<MoneyDto>
                               (path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;
            return money;
        }
        catch (System.Exception ex)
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
    /// Loads the sale settings for the session's currency and stores them both here and in the
    /// variable service. It then sets the header to the default customer with the cash operation
    /// type. Any failure, including a missing connection thrown by GetSaleSetting, shows one
    /// generic error and leaves the header unchanged.
    /// </summary>
    public async void GetDefaultCustomer()
    {
        // A local token source, separate from the shared _cancelTokenSource field.
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            var salesetting = await GetSaleSetting(_variableService.MoneyRTO.Id, _variableService.Token, cancelTokenSource.Token);
            if (salesetting != null)
            {
                SaleSettingRTO = salesetting;
                _variableService.SetSaleSettingRto(salesetting);
                SaleBind.CustomerAccountId = salesetting.CustomerAccountId;
                SaleBind.CustomerId = salesetting.CustomerId;
                SaleBind.CustomerRuc = salesetting.CustomerRuc;
                SaleBind.CustomerName = salesetting.CustomerName;
                SaleBind.OperationTypeName = salesetting.OperTypeCashSaleName;
                SaleBind.CreditLimit = salesetting.CreditLimit.ToString("N2");
                SaleBind.CustomerAccountName = salesetting.AccountName;
                SaleBind.PersonId = salesetting.PersonId;
                SaleBind.OperationTypeId = salesetting.OperTypeIdCashSale;
            }
        }
        catch (System.Exception)
        {
            _statusNotifyService.ShowError("Sale Setting Erron on Load");
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Does nothing when no row has a positive subtotal. Otherwise it asks for confirmation and
    /// clears only on OK.
    /// </summary>
    public void CancelSale()
    {
        if (!SaleCollection.Any(x => x.SubTotal > 0)) return;

        var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete, MessageBoxImage.Error);
        if (result is MessageBoxResult.OK)
        {
            ClearSale();
        }
    }

    /// <summary>
    /// Resets the header's customer, person and operation type from
    /// _variableService.SaleSettingRTO, then replaces all rows with 200 blank ones and recomputes
    /// the total. The money fields on the header are not reset.
    /// </summary>
    public void ClearSale()
    {
        SaleBind.CustomerAccountId = _variableService.SaleSettingRTO.CustomerAccountId;
        SaleBind.CustomerId = _variableService.SaleSettingRTO.CustomerId;
        SaleBind.CustomerName = _variableService.SaleSettingRTO.CustomerName;
        SaleBind.CustomerRuc = _variableService.SaleSettingRTO.CustomerRuc;
        SaleBind.OperationTypeName = _variableService.SaleSettingRTO.OperTypeCashSaleName;
        SaleBind.OperationTypeId = _variableService.SaleSettingRTO.OperTypeIdCashSale;
        SaleBind.PersonId = _variableService.SaleSettingRTO.PersonId;
        SaleCollection.Clear();
        AddInitialRows();
        // The total is recomputed from the new blank rows, not set directly.
        SumSale();
        SelectFreecellCommand?.Execute(null);

    }

    public void AddRow()
    {
        // New rows default to a tax rate of 10, the same as the initial rows.
        SaleCollection.Add(new SaleItemBind { Id = Guid.NewGuid(), TaxRate = 10 });
    }

    public void DeleteRow(SaleItemBind saleItem)
    {
        if (saleItem is not null)
        {
            // If SaleCollection_CollectionChanged is attached, the removal recomputes the total.
            SaleCollection.Remove(saleItem);
        }
    }

    public void AddInitialRows()
    {
        for (var i = 0; i < 200; i++)
        {
            SaleCollection.Add(new SaleItemBind { Id = Guid.NewGuid(), TaxRate = 10 });
        }
    }

    public void SumSale()
    {
        // Sums SubTotal over all rows, blank ones included. For example, subtotals 10 and 5.5 plus
        // blank rows with a zero subtotal give 15.5.
        SaleBind.TotalInvoice = SaleCollection.Select(x => x.SubTotal).Sum();
    }

    /// <summary>
    /// Resolves a typed or scanned code to a product and fills the row whose Id is rowId. A product
    /// in another currency, or any failure, shows an error and returns false. True means the row
    /// was filled, or that no row had that Id.
    /// </summary>
    public async Task<bool> GetProductByCode(string code, int pricelevel, Guid rowId)
    {
        try
        {
            if (string.IsNullOrEmpty(code)) return false;
            // Apostrophes become hyphens before the code goes into the route.
            code = code.Replace("'", "-");

            string currentCode = code;
            decimal currentQuantity = 1.0m;
            bool IsScaleWeight = false;
            if (ScaleWeightSetting != null)
            {
                var SWS = ScaleWeightSetting;

                // A scale label must be 13 characters long and have its flag segment equal to
                // FlagValue. For example, with FlagStartIndex 0, FlagLength 2 and FlagValue 20, a
                // label that starts with "20" is a weighed item.
                if (code.Length == 13 && code.Substring(SWS.FlagStartIndex, SWS.FlagLength) == $"{SWS.FlagValue}")
                {
                    // A code segment that parses below 1 is rejected. Turning the number back into
                    // text drops leading zeros, so "00123" is looked up as "123".
                    var localCode = code.Substring(SWS.CodeStartIndex, SWS.CodeLength).ToInteger();
                    if(localCode < 1)
                    {
                        _statusNotifyService.ShowError("Code value equals zero: " + Lang.ProductCodeIsInvalid);
                        return false;
                    }
                    currentCode = localCode.ToString();
                    IsScaleWeight = true;
                }
            }
            _cancelTokenSource = new();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

            // For example, code ABC at price level 1 gives prefix and version followed by
            // /products/item/code/ABC/pricelevel/1.
            var path = $"{_prefix}{_version}{_products}/{_item}{_code}/{currentCode.ToUrlEncodeClient()}{_pricelevel}/{pricelevel}";
            IsBusy = true;
            var product = await _apiService.GetEntityAsync<ProductItem>
                                   (path, _variableService.Token, _cancelTokenSource.Token);
            // The row is left as it was.
            if (product.MoneyId != SaleBind.MoneyId)
            {
                IsBusy = false;
                _statusNotifyService.ShowError(Lang.ProductCurrencyIsInvalid);
                return false;
            }

            if (IsScaleWeight)
            {
                // When the product's measure equals the scale's measure, the weight segment is the
                // quantity as is. Otherwise it is divided by WeightConverter, so "01250" with a
                // converter of 1000 gives 1.25.
                var qty = code.Substring(ScaleWeightSetting.WeightStartIndex, ScaleWeightSetting.WeightLength).ToDecimal();
                currentQuantity = product.MeasureId == ScaleWeightSetting.MeasureId ? qty : qty / ScaleWeightSetting.WeightConverter;
            }

            // Fills the row in place and keeps its Id. Non-scale codes get a quantity of 1.
            foreach (var item in SaleCollection)
            {
                if (item.Id == rowId)
                {
                    item.ProductId = product.Id;
                    item.Code = product.Code;
                    item.Name = product.Name;
                    item.TaxRate = product.TaxRate;
                    item.UserId = _variableService.UserRTO.Id;
                    item.IsPopulate = true;
                    item.MoneyId = product.MoneyId;
                    item.CostPrice = product.CostPrice;
                    item.MaximumDiscount = product.MaxDiscount;
                    item.SalePrice = product.SalePrice;
                    item.DiscountPercent = 0;
                    item.Quantity = currentQuantity;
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

    /// <summary>
    /// Builds the server DTO from the header and the IsPopulate rows. Cost, discount and gross
    /// totals sum price times quantity; net and tax sum each row's SubTotal and TaxIvaValue. For
    /// example, rows with cost 4 x 3 and 6 x 1 give TotalCost 18. Ids are 0, the serial is a new
    /// GUID, and IsExpress is always false here.
    /// </summary>
    public SaleDto CreateSaleDto(object FinishResult)
    {


        var saleDto = new SaleDto
        {
            BoxId = SaleBind.BoxId,
            Exchange = SaleBind.Exchange,
            MoneyId = SaleBind.MoneyId,
            IsExpress = false,
            ShopId = SaleBind.ShopId,
            Id = 0,
            SalesDate = DateTime.UtcNow,
            TenantId = _variableService.CompanyRTO.Id,
            EmployeeId = _variableService.EmployeeRTO.Id,
            OperationTypeId = SaleBind.OperationTypeId,
            CustomerAccountId = SaleBind.CustomerAccountId,
            CustomerId = SaleBind.CustomerId,
            PersonId = SaleBind.PersonId,
            Invoice = null,
            SerialId = Guid.NewGuid(),
            UserId = _variableService.UserRTO.Id,
            Status = true,
            TotalCost = SaleCollection.Where(x => x.IsPopulate).Select(x => x.CostPrice * x.Quantity).Sum(),
            TotalDiscount = SaleCollection.Where(x => x.IsPopulate).Select(x => x.Discount * x.Quantity).Sum(),
            TotalGross = SaleCollection.Where(x => x.IsPopulate).Select(x => x.SalePrice * x.Quantity).Sum(),
            TotalNet = SaleCollection.Where(x => x.IsPopulate).Select(x => x.SubTotal).Sum(),
            TotalTax = SaleCollection.Where(x => x.IsPopulate).Select(x => x.TaxIvaValue).Sum(),
        };

        // With IsGroupSaleItems, rows of the same product become one detail: quantities are summed
        // and prices averaged weighted by quantity. For example, prices 10 and 12 with quantities 1
        // and 3 give quantity 4 at gross price 11.5.
        if (_variableService.ShopRuleRTO.IsGroupSaleItems)
        {
            // These detail sequences are LINQ queries that are not evaluated here. They read
            // SaleCollection only when they are enumerated.
            saleDto.SaleDetailsDtos = SaleCollection
               .Where(x => x.IsPopulate)
               .GroupBy(sd => sd.ProductId)
               .Select(CreateSaleDetailDto);
        }
        else
        {
            saleDto.SaleDetailsDtos = SaleCollection
               .Where(x => x.IsPopulate)
               .Select(CreateSaleDetailDto);
        }

 

        if (FinishResult != null && FinishResult is PayOffCalculatorResult payOff)
        {
            // One fee per payment-schedule entry, also evaluated lazily.
            saleDto.SaleFeesDtos = payOff.PaymentSchedules.Select(x => CreateSaleFeesDto(SaleBind, x));

            // An authorization is attached only when both staff ids are positive.
            if (payOff.AuthorizedStafId > 0 && payOff.AuthorizingOfficerId > 0)
            {
                saleDto.SaleAuthorizeDto = CreateSaleAuthorizeDto(payOff);
            }
        }
        return saleDto;
    }

    private SaleAuthorizeDto CreateSaleAuthorizeDto(PayOffCalculatorResult payOff)
    {
        return new()
        {
            AuthorizedStaffId = payOff.AuthorizedStafId,
            AuthorizingOfficerId = payOff.AuthorizingOfficerId,
            TenantId = _variableService.CompanyRTO.Id,
            SaleId = 0,
            Id = 0,
        };
    }

    /// <summary>
    /// The average of a value over grouped rows weighted by their quantities; the plain average when
    /// the quantities add up to zero.
    /// </summary>
    protected static decimal QuantityWeightedAverage(IEnumerable<SaleItemBind> saleItems, Func<SaleItemBind, decimal> value)
    {
        decimal quantity = saleItems.Sum(a => a.Quantity);
        // For example, values 10 and 12 with quantities 1 and 3 give (10 + 36) / 4 = 11.5.
        // Quantities 2 and -2 sum to zero, which gives the plain average 11.
        return quantity == 0 ? saleItems.Average(value) : saleItems.Sum(a => value(a) * a.Quantity) / quantity;
    }

    /// <summary>
    /// The grouped rows' discount in percent of their gross amount, so that gross price x rate / 100
    /// gives the discount; the plain average of the rows' percents when the gross amount is zero.
    /// </summary>
    protected static decimal GroupDiscountRate(IEnumerable<SaleItemBind> saleItems)
    {
        decimal gross = saleItems.Sum(a => a.SalePrice * a.Quantity);
        // For example, gross 10 x 1 + 12 x 3 = 46 and discounts 1 x 1 + 0.6 x 3 = 2.8 give 2.8 x
        // 100 / 46, about 6.09 percent.
        return gross == 0 ? saleItems.Average(a => a.DiscountPercent) : saleItems.Sum(a => a.Discount * a.Quantity) * 100 / gross;
    }

    /// <summary>
    /// Per-product detail for grouped sales. Prices and discount are averages over the grouped rows
    /// weighted by quantity, the discount rate is the group's discount in percent of its gross
    /// amount, and the tax value is the sum of the rows' tax.
    /// </summary>
    private SaleDetailDto CreateSaleDetailDto(IGrouping<int, SaleItemBind> saleItems)
    {
        // The tax rate is a plain average, not weighted, so one row at 10 and one at 5 report 7.5
        // whatever their quantities are.
        return new()
        {
            CostPrice = QuantityWeightedAverage(saleItems, a => a.CostPrice),
            Discount = QuantityWeightedAverage(saleItems, a => a.Discount),
            DiscountRate = GroupDiscountRate(saleItems),
            GrossPrice = QuantityWeightedAverage(saleItems, a => a.SalePrice),
            NetPrice = QuantityWeightedAverage(saleItems, a => a.SalePrice - a.Discount),
            ProductId = saleItems.Key,
            Quantity = saleItems.Sum(s => s.Quantity),
            SaleId = 0,
            SaleDetailId = 0,
            TaxRate = saleItems.Average(a => a.TaxRate),
            TaxValue = saleItems.Sum(a => a.TaxIvaValue),
        };
    }

    /// <summary>
    /// Copies one row as is. NetPrice is the unit price after discount, not multiplied by quantity.
    /// </summary>
    private SaleDetailDto CreateSaleDetailDto(SaleItemBind saleItem)
    {
        return new()
        {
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
    }
    /// <summary>
    /// Convert.ToByte throws for a fee number outside 0 to 255. Because the fee sequence is lazy,
    /// the error surfaces only when it is enumerated.
    /// </summary>
    private SaleFeesDto CreateSaleFeesDto(SaleBind saleBind, PaymentSchedule schedule)
    {

        return new()
        {
            CustomerAccountId = saleBind.CustomerAccountId,
            CustomerId = saleBind.CustomerId,
            Exchange = saleBind.Exchange,
            MoneyId = saleBind.MoneyId,
            SaleId = 0,
            Status = true,
            PromissoryNote = 0,
            Expirate = schedule.Expire,
            Id = 0,
            Feesvalue = schedule.Amount,
            NumberFees = Convert.ToByte(schedule.Fee),
        };
    }

    /// <summary>
    /// Starting values for the installment calculator: the whole invoice total is owed, nothing is
    /// delivered, and there is one installment starting now.
    /// </summary>
    public PayOffCalculator GetPayoffCalculator()
    {
        return new()
        {
            LoanAmount = SaleBind.TotalInvoice,
            AmountDelivery = 0,
            BalanceOwed = SaleBind.TotalInvoice,
            FeesCount = 1,
            TermType = _variableService.PosSetting.TermTypeDefault.ToInteger(),
            StartDate = DateTime.Now,
            CompanyName = _variableService.CompanyRTO.Name ?? "",
            ShopName = Lang.Shop + ": " + _variableService.ShopRTO.Name,
            ShopAddress = _variableService.ShopRTO.Address ?? "",
            ShopPhone = _variableService.ShopRTO.Phone ?? "",
            BoxName = Lang.Box + ": " + _variableService.BoxRTO.Name,
            UserName = Lang.User + ": " + _variableService.UserRTO.FullName,
            MoneyName = SaleBind.MoneyName,
            MoneySymbol = SaleBind.MoneySymbol,
            BusinessName = SaleBind.CustomerName + " - " + SaleBind.CustomerRuc,
        };
    }

    /// <summary>
    /// Header data for the cash-finish view. Only the net total is filled; the other amounts start
    /// at 0 or empty.
    /// </summary>
    public SaleCashFinish CreateSaleCashFishModel()
    {
        return new()
        {
            CompanyName = _variableService.CompanyRTO.Name ?? "",
            ShopName = Lang.Shop + ": " + _variableService.ShopRTO.Name,
            ShopAddress = _variableService.ShopRTO.Address ?? "",
            ShopPhone = _variableService.ShopRTO.Phone ?? "",
            BoxName = Lang.Box + ": " + _variableService.BoxRTO.Name,
            UserName = Lang.User + ": " + _variableService.UserRTO.FullName,
            CashAmount = 0,
            CashChange = "",
            MoneyName = SaleBind.MoneyName,
            MoneySymbol = SaleBind.MoneySymbol,
            Remark = "",
            TotalDiscount = 0,
            TotalGross = 0,
            TotalNet = SaleBind.TotalInvoice,
            TotalTaxed = 0,
            CustomerName = SaleBind.CustomerName + " - " + SaleBind.CustomerRuc,
        };
    }

    /// <summary>
    /// Only moves focus to a free cell; the header itself is not changed here.
    /// </summary>
    public void IntializeSaleBind()
    {
        SelectFreecellCommand?.Execute(null);
    }

    /// <summary>
    /// Loads the scale-label layout for the current shop. A null reply only gives a warning and is
    /// still mapped. Any exception shows an error and leaves ScaleWeightSetting as it was.
    /// </summary>
    public async void GetScaleWeightSetting()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        try
        {
            var path = $"{_prefix}{_version}/{_scaleweightsetting}/{_shop}/{_variableService.ShopRTO.Id}";
            IsBusy = true;
            var entity = await _apiService.GetEntityAsync<ScaleWeightSettingRTO>
                                  (path, _variableService.Token, cancelTokenSource.Token);
            if (entity is null)
            {
                IsBusy = false;
                var msg = $"Scale-Weight-SettingBind On Load error ";
                _statusNotifyService.ShowWarning(msg);
            }
            ScaleWeightSetting = _mapper.Map<ScaleWeightSettingBind>(entity);
            IsBusy = false;
        }
        catch (Exception e)
        {
            IsBusy = false;
            var msg = $"Scale-Weight-SettingBind On Load error ";
            _statusNotifyService.ShowError(msg);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    /// <summary>
    /// Recomputes the total when a row's price, quantity or discount percent changes. Other
    /// property changes, SubTotal included, do not trigger it.
    /// </summary>
    public void SaleCollection_ItemChanged(object sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(SaleItemBind.SalePrice)
        || e.PropertyName == nameof(SaleItemBind.Quantity)
        || e.PropertyName == nameof(SaleItemBind.DiscountPercent)
        )
        {
            SumSale();
        }
    }

    /// <summary>
    /// Adds, replaces, moves and resets do not recompute here; ClearSale calls SumSale itself after
    /// it refills the grid.
    /// </summary>
    public void SaleCollection_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
    {
        switch (e.Action)
        {
            case NotifyCollectionChangedAction.Remove:
                SumSale();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Editing state shared by the grid handlers. BeginningEdit sets these fields, CellEditEnding
    /// clears the flag, and PreviewKeyDown reads them to decide where Enter goes. A value of -1
    /// means no cell has been edited yet.
    /// </summary>
    public bool _isCellEditing = false;
    public int _columnIndex = -1;
    public int _rowIndex = -1;
    /// <summary>
    /// Marks a parked sale as regular or express in StopSale.
    /// </summary>
    public enum saleType
    {
        sale,
        express
    }







    /// <summary>
    /// Turns Enter into grid navigation. Outside an edit it replays the key as Tab. While editing,
    /// the column decides: the code column looks the code up and moves on only after a successful
    /// lookup. Columns 2 to 4 step one column right, column 5 returns to the code column of the
    /// same row, and any other column does nothing.
    /// </summary>
    public async void DataGrid_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key == Key.Enter)
        {
            // Marked handled before any await, so the grid never processes this Enter itself.
            e.Handled = true;
            if (!_isCellEditing)
            {
                var tabKeyEvent = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, Key.Tab)
                {
                    RoutedEvent = Keyboard.KeyDownEvent
                };
                // The synthetic Tab goes through the input manager as a KeyDown, so focus moves
                // the way it does for a real Tab.
                InputManager.Current.ProcessInput(tabKeyEvent);
                return;
            }
            var DG = sender as DataGrid;
            // Handle Enter logic based on column being edited
            switch (_columnIndex)
            {
                case 0:
                    var txt = e.OriginalSource as TextBox;
                    if (txt == null) return;
                    var saleItem = DG.CurrentItem as SaleItemBind;
                    if (saleItem == null) return;
                    var isInsert = false;
                    // Awaited. A failed lookup returns here and leaves focus in the code cell.
                    isInsert = await GetProductByCode(txt.Text.Trim(), pricelevel, saleItem.Id);
                    if (!isInsert) return;
                    // For example, editing row 4 with IsSaleImputQuantity on moves to row 4,
                    // column 2; with it off, to row 5, column 0.
                    var newRowIndex = _variableService.PosSetting.IsSaleImputQuantity ? _rowIndex : _rowIndex + 1;
                    var newColIndex = _variableService.PosSetting.IsSaleImputQuantity ? 2 : 0;
                    NavigateCell(DG, newColIndex, newRowIndex);
                    break;

                case 2:
                    NavigateCell(DG, 3, _rowIndex);
                    break;
                case 3:
                    NavigateCell(DG, 4, _rowIndex);
                    break;
                case 4:
                    NavigateCell(DG, 5, _rowIndex);
                    break;
                case 5:
                    NavigateCell(DG, 0, _rowIndex);
                    break;
                default:
                    break;
            }

        }
    }

    /// <summary>
    /// Moves the current cell to the given column and row. A move to column 5 on the last row only
    /// commits the edit. When the edited row (_rowIndex, not rowIndex) is at or past the last item,
    /// the edit is committed and a blank row is added first, so a move to the next row finds one.
    /// Errors are shown rather than thrown.
    /// </summary>
    public void NavigateCell(DataGrid DG, int colIndex, int rowIndex)
    {
        try
        {
            if (DG.Items.Count > 0 && DG.Columns.Count > 0)
            {
                if (colIndex == 5)
                {
                    if (rowIndex == DG.Items.Count - 1)
                    {
                        DG.CommitEdit();
                        return;
                    }
                }
                if (_rowIndex >= DG.Items.Count - 1)
                {
                    DG.CommitEdit();
                    AddRow();
                }
                // DG.Items[rowIndex] throws for a row past the end, and the catch reports it.
                DG.CurrentCell = new DataGridCellInfo(DG.Items[rowIndex], DG.Columns[colIndex]);
                DG.SelectedCells.Add(DG.CurrentCell);
            }
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }

    public void DataGrid_BeginningEdit(object sender, DataGridBeginningEditEventArgs e)
    {
        // DisplayIndex is the on-screen order, so the key handler's column cases follow what the
        // user sees.
        _columnIndex = e.Column.DisplayIndex;
        _rowIndex = e.Row.GetIndex();
        _isCellEditing = true;
    }

    /// <summary>
    /// Clears the editing flag on commit and on cancel alike. Only a commit in column 1 changes the
    /// row.
    /// </summary>
    public void DataGrid_CellEditEnding(object sender, DataGridCellEditEndingEventArgs e)
    {
        _isCellEditing = false;

        if (e.EditAction is DataGridEditAction.Commit)
        {
            if (e.Column.DisplayIndex == 1)
            { if (e.EditAction == DataGridEditAction.Commit)
                {
                    if (e.Row.Item is SaleItemBind saleItem)
                    {
                        var txt = e.EditingElement as TextBox;
                        // Text in this cell marks the row as populated, so the row reaches
                        // CreateSaleDto even without a product lookup. Emptying the cell drops the
                        // row from the DTO.
                        saleItem.IsPopulate = !string.IsNullOrEmpty(txt.Text);
                    }
                }
            }
        }
    }
}
