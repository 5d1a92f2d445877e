/*
 * Lists pre-sales for a chosen criterion, lets the user delete or print single rows, and converts
 * the ticked rows into a sale. The constructor fills the money, shop, box and operation-type lists
 * through concurrent API reads. CalculatePreSales builds a REST path from the active tab and its
 * filters, and GetPreSaleCollection replaces PreSalesCollection and TotalPreSale with the result.
 * ProcessAsync posts the selected ids, removes those rows and opens a print menu in the top info
 * bar; the menu's reply comes back through a messenger token and prints the new sale as an invoice
 * or an internal control. Most network operations share the _cancelTokenSource field, creating it
 * before the call and disposing it in finally.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.UICore.Builder;
using Freedom.UICore.Interface;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.InfoBarViews;
using Freedom.UICore.Views.ReportViews;
using Freedom.Frontend.Models.Bindable;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Inteface;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using Freedom.Utility.Responses;
using System.Collections.ObjectModel;
using System.Drawing.Printing;
using System.Windows.Controls;
using System.Windows.Input;
using Freedom.Frontend.FontIcons;
using Freedom.UICore.Models;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.Helper;
using Freedom.Core.Enums;
using Freedom.Core;
using Freedom.UICore.Views.SearchViews;

namespace Freedom.UICore.ViewModels.ReportViews;

public class VisualizePreSaleViewModel : BaseViewModel
{
    /// <summary>
    /// Wires the commands, creates the messenger tokens and starts the four list loads. Those loads
    /// are async void, so the constructor returns before any data arrives and the lists fill in
    /// later.
    /// </summary>
    public VisualizePreSaleViewModel(
        IPrintDialogService printDialogService,
        ISWFPreSalePrintService sWFPreSalePrintService,
        ISWFSalePrintService sWFSalePrintService,
        ISaleReport saleReport,
        IComponentNavigationService componentNavigationService)
    {
        PageTitle = new(Lang.VisualizePresales, MaterialDesignIcons.InvoiceClockOutline);
        _printDialogService = printDialogService;
        _sWFPreSalePrintService = sWFPreSalePrintService;
        _sWFSalePrintService = sWFSalePrintService;
        _saleReport = saleReport;
        _componentNavigationService = componentNavigationService;
        MoneyCollection = new();
        BoxCollection = new();
        OperationTypeCollection = new();
        PreSalesCollection = new();
        ShopCollection = new();
        // Both dates start at now, and CalculatePreSales widens them to the start and end of their
        // days, so the default query covers today.
        Datefrom = DateTime.Now;
        DateTo = DateTime.Now;
        CustomerCommand = new RelayCommand(SearchCustomer);
        PersonCommand = new RelayCommand(SearchPerson);
        CalculateCommand = new RelayCommand(CalculatePreSales);
        SelectCommand = new RelayCommand<PreSaleBind>(SelecteItem);
        DeleteCommand = new RelayCommand<PreSaleBind>(DeletePreSale);
        ProcessCommand = new RelayCommand(ProcessAsync);

        PrintInternalControlLX350Command = new RelayCommand<PreSaleBind>(PrintInternalControlLX350);
        PrintInternalControlTMT20Command = new RelayCommand<PreSaleBind>(PrintInternalControlTMT20);
        PrintInternalControlTMU220Command = new RelayCommand<PreSaleBind>(PrintInternalControlTMU220);
        PrintInternalControlDualCommand = new RelayCommand<PreSaleBind>(PrintInternalControlDual);

        SendByEmailCommand = new RelayCommand<SaleBind>(SendByEmail);

        //Token de comunicacion con PersonSearchView y CustomerAccountSearchView
        _customerToken = Guid.NewGuid().ToString();
        // Each instance gets fresh tokens, so a reply from a search view reaches only the view
        // model that registered that token.
        _personToken = Guid.NewGuid().ToString();

        // Each Load method creates its own CancellationTokenSource instead of using the shared
        // field, so these four overlapping calls neither replace nor dispose each other's token.
        LoadMoneyCollection();
        LoadShopCollection();
        LoadBoxCollection();
        LoadOperationTypeCollection();
    }

    public ICommand CalculateCommand { get; private set; }
    public ICommand CustomerCommand { get; private set; }
    public ICommand PersonCommand { get; private set; }
    public ICommand SelectCommand { get; private set; }
    public ICommand DeleteCommand { get; private set; }
    public ICommand PrintInternalControlLX350Command { get; private set; }
    public ICommand PrintInternalControlTMT20Command { get; private set; }
    public ICommand PrintInternalControlTMU220Command { get; private set; }
    public ICommand PrintInternalControlDualCommand { get; private set; }
    public ICommand SendByEmailCommand { get; private set; }
    public ICommand ProcessCommand { get; private set; }
    /// <summary>
    /// Hosts the print menu shown after a conversion; the menu's reply handler clears its Content
    /// before it prints anything.
    /// </summary>
    public ContentControl InfoBarTopContentControl { get; set; }

    public int MoneySelectedId { get => _moneySectedId; set => SetProperty(ref _moneySectedId, value); }
    public int ShopSelectedId { get => _shopSelectedId; set => SetProperty(ref _shopSelectedId, value); }
    public int BoxSelectedId { get => _boxSectedId; set => SetProperty(ref _boxSectedId, value); }
    public int OperationTypeSelectedId { get => _operationTypeSectedId; set => SetProperty(ref _operationTypeSectedId, value); }
    /// <summary>
    /// Read only by CalculatePreSales, which turns each date into a UTC URL string.
    /// </summary>
    public DateTime Datefrom { get => datefrom; set => SetProperty(ref datefrom, value); }
    public DateTime DateTo { get => dateTo; set => SetProperty(ref dateTo, value); }

    /// <summary>
    /// Chooses the query in CalculatePreSales: 0 box, 1 operation type with shop, 2 customer
    /// account, 3 person, 4 internal number, 5 amount range. Any other value does nothing.
    /// </summary>
    public int TabPageIndex { get => _tabPageIndex; set => SetProperty(ref _tabPageIndex, value); }
    /// <summary>
    /// Set only by the customer search reply; 0 means no customer is chosen, and tab 2 rejects it.
    /// </summary>
    public int CustomerAccountId { get => _customerAccountId; set => SetProperty(ref _customerAccountId, value); }
    public int PersonId { get => _personId; set => SetProperty(ref _personId, value); }
    public string PersonName { get => _personName; set => SetProperty(ref _personName, value); }
    public string CustomerName { get => _customerName; set => SetProperty(ref _customerName, value); }
    public string InternalNumber { get => _internalNumber; set => SetProperty(ref _internalNumber, value); }
    public string InvoiceNumber { get => _invoiceNumber; set => SetProperty(ref _invoiceNumber, value); }
    /// <summary>
    /// Free text for tab 5, turned into numbers with ToInteger when the path is built; RangueUntil
    /// is the upper bound.
    /// </summary>
    public string RangeSince { get => _rangeSince; set => SetProperty(ref _rangeSince, value); }
    public string RangueUntil { get => _rangueUntil; set => SetProperty(ref _rangueUntil, value); }
   
    public ObservableCollection<ShopBind> ShopCollection { get => _shopCollection; set => SetProperty(ref _shopCollection, value); }
    public ObservableCollection<MoneyBind> MoneyCollection { get => _moneyCollection; set => SetProperty(ref _moneyCollection, value); }
    public ObservableCollection<BoxBind> BoxCollection { get => _boxCollection; set => SetProperty(ref _boxCollection, value); }
    public ObservableCollection<OperationTypeBind> OperationTypeCollection { get => _operationTypeCollection; set => SetProperty(ref _operationTypeCollection, value); }
    /// <summary>
    /// Grid rows. Each query clears and refills this same instance rather than assigning a new
    /// collection, so bindings to it stay attached.
    /// </summary>
    public ObservableCollection<PreSaleBind> PreSalesCollection { get => _presaleCollection; set => SetProperty(ref _presaleCollection, value); }

    /// <summary>
    /// Sum of TotalNet over PreSalesCollection, recomputed only where a query fills the list
    /// (GetPreSaleCollection and GetPreSaleEntity).
    /// </summary>
    public decimal TotalPreSale { get => _totalPreSale; set => SetProperty(ref _totalPreSale, value); }

    /// <summary>
    /// Converts every ticked pre-sale into a sale with one POST. With nothing ticked it warns and
    /// returns before creating a token source, so no finally runs on that path. On success the
    /// converted rows leave the list and the print menu opens with the Serial the server returned.
    /// </summary>
    private async void ProcessAsync()
    {
        // Example: rows with Ids 4, 7 and 9, where 4 and 9 are ticked, give ids = [4, 9], which is
        // sent as the request body.
        int[] ids = PreSalesCollection.Where(x => x.IsSelected).Select(x => x.Id).ToArray();
        if (ids.Length == 0)
        {
            _statusNotifyService.ShowWarning(Lang.NoRecordsRelected);
            return;
        }
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;
            // After the prefix and version, the route ends in presale/convert-to-sale.
            var path = $"{_prefix}{_version}/{_presale}/{_convertToTale}";
            var response = await _apiService.PostAsync<int[], PostResponse>(path, ids, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
            // Rows are removed only after the POST returned without throwing; a failure leaves
            // them in place and shows the exception message.
            RemoveItems(ids);
            ShowSalePrintMesaage(response.Serial);
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        { _cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Registers a listener on _salePrintToken, then navigates SalePrintMenuView into the top info
    /// bar with that same token, so the menu's answer comes back to this handler. Registration
    /// comes first, otherwise the reply would have no recipient. The handler captures serialId and
    /// uses it for whichever print the user picks.
    /// </summary>
    private async void ShowSalePrintMesaage(Guid serialId)
    {
        WeakMessengerPlus.RegisterPlus<InfoBarSendMessage, string>(WeakReferenceMessenger.Default, this, _salePrintToken, (r, m) =>
        {
            InfoBarTopContentControl.Content = null;

            // Only a Tuple<string> payload is acted on. An empty string, or any text other than
            // Invoice or InternalControl, just closes the bar without printing.
            if (m.Value is Tuple<string> test)
            {
                if (string.IsNullOrEmpty(test.Item1)) return;
                switch (test.Item1)
                {
                    case "Invoice":
                        PrintInvoice(serialId);
                        break;
                    case "InternalControl":
                        PrintInternalControl(serialId);
                        break;
                }
            }
        });

        await Task.Delay(300);

        // Goes through the component navigation service into the content control named
        // InfoBarTopContentControl, and records this view as the one to go back to.
        _componentNavigationService.SetContentControlName("InfoBarTopContentControl")
        .HavingParameter(x => x
            .SetMessageToken(_salePrintToken)
            .SetViewGoBack(typeof(VisualizePreSaleView))
        )
        .Navigate<SalePrintMenuView>();
    }

    /// <summary>
    /// Fetches the sale's report rows by serial and prints them to the sale-note printer in the
    /// format set by PosSetting.PrintFormatControlInternoId. A zero format id stops with an error
    /// after the download; an id that matches no case falls to default and prints nothing.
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
            // Route Sales/invoice/serial/{saleId}; unlike the route in PrintInvoice, it carries no
            // POS document id.
            var path = $"{_prefix}{_version}/Sales/invoice/serial/{saleId}";
            IEnumerable<SaleRPT> saleRPTs = await _apiService.GetListAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (_variableService.PosSetting.PrintFormatControlInternoId == 0)
            {
                _statusNotifyService.ShowError("Se Requiere implementar Print Format Setting");
                return;
            }

            var printerName = _variableService.PosSetting.SaleNotePrinter;

            // The stored integer is cast straight to the enum, so any number is accepted, and
            // unknown values reach default.
            var enumPrint = (EnumPrintFormatInternalControl)_variableService.PosSetting.PrintFormatControlInternoId;
            switch (enumPrint)
            {
                case EnumPrintFormatInternalControl.Matrix24Row:
                    _statusNotifyService.ShowError("formato de impresion en construccion");
                    break;
                case EnumPrintFormatInternalControl.Matrix24DualRow:
                    // The dual format builds a PrintDocument, sets the printer name again on its
                    // settings and sends it straight to the printer with Print().
                    PrintDocument printDocument = _sWFSalePrintService.InternalControlDual(
                    printerName,
                    saleRPTs.ToList(),
                    _variableService.ShopRuleRTO,
                    _variableService.SaleSettingRTO);
                    printDocument.PrinterSettings.PrinterName = printerName;
                    printDocument.Print();
                    break;
                case EnumPrintFormatInternalControl.Thermal48Col:
                    _saleReport.PrintSaleTicketThermal48Col(printerName, saleRPTs.ToList());
                    break;
                case EnumPrintFormatInternalControl.Matrix40Col:
                    _saleReport.PrintSaleTicketMatrix40Col(printerName, saleRPTs.ToList());
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Same flow as PrintInternalControl, but for the invoice: the route includes
    /// PosSetting.PosDocumentId, the printer is InvoicePrinter, and the format comes from
    /// PrintFormatInvoiceId.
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
            var path = $"{_prefix}{_version}/Sales/invoice/posDocumentId/{posDocumentId}/serial/{saleId}";
            IEnumerable<SaleRPT> collection = await _apiService.GetListAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            var printerName = _variableService.PosSetting.InvoicePrinter;
            if (_variableService.PosSetting.PrintFormatInvoiceId == 0)
            {
                _statusNotifyService.ShowError("Se Requiere implementar Print Format Setting");
                return;
            }

            // Here Matrix24Row prints a matrix invoice, while Matrix24RowSimulator only shows an
            // error message.
            var enumPrint = (EnumPrintFormatInvoice)_variableService.PosSetting.PrintFormatInvoiceId;
            switch (enumPrint)
            {
                case EnumPrintFormatInvoice.Matrix24Row:
                    _saleReport.PrintSaleMatrixInvoice(printerName, collection.ToList());
                    break;
                case EnumPrintFormatInvoice.Matrix24RowSimulator:
                    _statusNotifyService.ShowError("formato de impresion en construccion");
                    break;
                case EnumPrintFormatInvoice.Thermal48Col:
                    _saleReport.PrintSaleTicketThermal48Col(printerName, collection.ToList());
                    break;
                case EnumPrintFormatInvoice.Matrix40Col:
                    _saleReport.PrintSaleTicketMatrix40Col(printerName, collection.ToList());
                    break;
                default:
                    break;
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// ToList collects the matches first, because removing from PreSalesCollection while the Where
    /// query was still enumerating it would throw InvalidOperationException. Ids that are not in
    /// the list are ignored.
    /// </summary>
    private void RemoveItems(IEnumerable<int> ids)
    {
        var items = PreSalesCollection
            .Where(x => ids.Contains(x.Id)).Cast<PreSaleBind>()
            .ToList();
        foreach (var item in items)
        {
            PreSalesCollection.Remove(item);
        }
    }

    /// <summary>
    /// Listens on _customerToken for the search view's selection, then navigates there. Only the
    /// first selected account is used, and an empty selection leaves the current customer
    /// unchanged. The condition limits the search to the current MoneyRTO and sets GoBackOnSelect,
    /// and NavParameter travels with the request.
    /// </summary>
    private void SearchCustomer()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<CustomerAccountBind>, string>(WeakReferenceMessenger.Default, this, _customerToken, (r, m) =>
        {
            var customerAccount = m.Value.FirstOrDefault();
            if (customerAccount is not null)
            {
                CustomerAccountId = customerAccount.Id;
                // Example: AccountNum 1001 with full name X gives "(1001) - X".
                CustomerName = $"({customerAccount.AccountNum}) - {customerAccount.CustomerFullName}";
            }
        });

        var condition = new CustomerRequestCondition()
        {
            GoBackOnSelect = true,
            IsRequest = false,
            MoneyId = _variableService.MoneyRTO.Id
        };
        _navigationService.HavingParameter(x => x
        .SetViewGoBack(typeof(VisualizePreSaleView))
        .SetMessageToken(_customerToken)
        .SetPassObject(NavParameter)
        .SetCondition(condition))
        .Navigate<CustomerAccountSearchView>();
    }

    /// <summary>
    /// Same handshake as SearchCustomer, using _personToken and PersonSearchView, with false passed
    /// as the condition. The display text is the full name followed by the card id in parentheses;
    /// tab 3 later requires both this text and PersonId.
    /// </summary>
    private void SearchPerson()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PersonBind>, string>(WeakReferenceMessenger.Default, this, _personToken, (r, m) =>
        {
            var person = m.Value.FirstOrDefault();
            if (person is not null)
            {
                PersonName = person.FullName + " - (" + person.CardId + ")";
                PersonId = person.Id;
            }
        });

        _navigationService.HavingParameter(x => x
        .SetViewGoBack(typeof(VisualizePreSaleView))
        .SetMessageToken(_personToken)
        .SetPassObject(NavParameter)
        .SetCondition(false))
        .Navigate<PersonSearchView>();
    }

    /// <summary>
    /// Checks the active tab's required fields in order, warns on the first one missing, and
    /// otherwise builds that tab's route. The dates are widened to whole local days with
    /// SetTimeFirstOfDay and SetTimeEndOfDay, converted to UTC and then formatted by ToUrlDatetime.
    /// </summary>
    private void CalculatePreSales()
    {
        var dateFrom = Datefrom.SetTimeFirstOfDay().ToUniversalTime().ToUrlDatetime();
        var dateTo = DateTo.SetTimeEndOfDay().ToUniversalTime().ToUrlDatetime();

        switch (TabPageIndex)
        {
            case 0:
                if (BoxSelectedId == 0) _statusNotifyService.ShowWarning(Lang.BoxIsInvalid);
                else if (MoneySelectedId == 0) _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                else
                {
                    // Example: box 3 and money 1 give
                    // .../presale/box/3/money/1/datefrom/{from}/dateto/{to}. The route reads the
                    // backing fields, which hold the same values as the properties.
                    var path = $"{_prefix}{_version}/{_presale}/{_box}/{_boxSectedId}/{_money}/{_moneySectedId}/{_datefrom}/{dateFrom}/{_dateto}/{dateTo}";
                    GetPreSaleCollection(path);
                }
                break;
            case 1:
                if (OperationTypeSelectedId == 0) _statusNotifyService.ShowWarning(Lang.OperationTypeIsInvalid);
                else if (MoneySelectedId == 0) _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                else if (ShopSelectedId == 0) _statusNotifyService.ShowWarning(Lang.ShopIsInvalid);
                else
                {
                    var path = $"{_prefix}{_version}/{_presale}/{_operationtype}/{_operationTypeSectedId}/{_shop}/{ShopSelectedId}/{_money}/{_moneySectedId}/{_datefrom}/{dateFrom}/{_dateto}/{dateTo}";
                    GetPreSaleCollection(path);
                }
                break;
            case 2:
                if (CustomerAccountId == 0)
                    _statusNotifyService.ShowWarning(Lang.CustomerIsNotValid);
                else
                {
                    var path = $"{_prefix}{_version}/{_presale}/{_customeraccount}/{CustomerAccountId}/{_datefrom}/{dateFrom}/{_dateto}/{dateTo}";
                    GetPreSaleCollection(path);
                }
                break;
            case 3:
                // Tab 3 needs a chosen person and a money id of at least 1, so a negative money id
                // is rejected here as well as zero.
                if (string.IsNullOrEmpty(PersonName) || PersonId == 0) _statusNotifyService.ShowWarning(Lang.PersonIdIsInvalid);
                else if (MoneySelectedId < 1) _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                else
                {
                    var path = $"{_prefix}{_version}/{_presale}/{_person}/{PersonId}/{_money}/{_moneySectedId}/{_datefrom}/{dateFrom}/{_dateto}/{dateTo}";
                    GetPreSaleCollection(path);
                }
                break;
            case 4:
                // ExtractLongFromString runs twice: once to reject a result of 0 and once for the
                // route segment. Empty text is rejected before it runs.
                if (string.IsNullOrEmpty(InternalNumber) || InternalNumber.ExtractLongFromString() == 0) _statusNotifyService.ShowWarning(Lang.InternalControlIsInvalid);
                else
                {
                    var path = $"{_prefix}{_version}/{_presale}/{_internalControl}/{InternalNumber.ExtractLongFromString()}";
                    GetPreSaleCollection(path);
                }
                break;
            case 5:
                // Tab 5 has no checks. MoneySelectedId, even 0, and both range texts after
                // ToInteger go straight into money/{id}/range/min/{a}/max/{b}.
                var pathRange = $"{_prefix}{_version}/{_presale}/{_money}/{MoneySelectedId}/{_range}/{_min}/{_rangeSince.ToInteger()}/{_max}/{_rangueUntil.ToInteger()}";
                GetPreSaleCollection(pathRange);
                break;
            default:
                break;
        }
    }

    private void SendByEmail(SaleBind obj)
    {
    }

    /// <summary>
    /// Fetches the sale by id, has ISaleReport write a PDF, and opens the file with the shell's
    /// default handler. WaitForExit blocks until that process ends, so the finally runs only
    /// afterwards.
    /// </summary>
    private async void VisualizeInternalControl(SaleBind saleBind)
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

            var path = $"{_prefix}{_version}/Sales/{saleBind.Id}";
            var response = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (response is not null)
            {
                var fullpath = _saleReport.GeneratePrintSaleInternalControlPDF(response);
                var process = new System.Diagnostics.Process()
                {
                    StartInfo = new(fullpath)
                    {
                        UseShellExecute = true
                    }
                };
                process.Start();
                process.WaitForExit();
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }

    // impresiones por termicax
    private async void PrintInternalControlTMU220(PreSaleBind preSaleBind)
    {
        // Per-row print: fetches the pre-sale as a SaleRPT, asks the user for a printer and prints
        // a 40-column matrix ticket. An empty printer name from the dialog ends the method
        // silently, and a null API result prints nothing.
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

            var path = $"{_prefix}{_version}/{_presale}/{preSaleBind.Id}";
            var saleInvoiceRpt = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (saleInvoiceRpt is not null)
            {
                var printerName = _printDialogService.GetPrinterName();
                if (string.IsNullOrEmpty(printerName))
                { return; }

                // The collection expression wraps the single report, because the report methods
                // take a collection.
                _saleReport.PrintSaleTicketMatrix40Col(printerName, [saleInvoiceRpt]);
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }
    /// <summary>
    /// Same as the TMU220 handler, but prints the 48-column thermal ticket.
    /// </summary>
    private async void PrintInternalControlTMT20(PreSaleBind preSaleBind)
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

            var path = $"{_prefix}{_version}/{_presale}/{preSaleBind.Id}";
            var saleInvoiceRpt = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (saleInvoiceRpt is not null)
            {
                var printerName = _printDialogService.GetPrinterName();
                if (string.IsNullOrEmpty(printerName))
                { return; }

                _saleReport.PrintSaleTicketThermal48Col(printerName, [saleInvoiceRpt]);
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }
    /// <summary>
    /// Same fetch and printer prompt, but printed through PrintSaleMatrixInternalControl.
    /// </summary>
    private async void PrintInternalControlLX350(PreSaleBind preSaleBind)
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

            var path = $"{_prefix}{_version}/{_presale}/{preSaleBind.Id}";
            var saleInvoiceRpt = await _apiService.GetEntityAsync<SaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (saleInvoiceRpt is not null)
            {
                var printerName = _printDialogService.GetPrinterName();
                if (string.IsNullOrEmpty(printerName))
                { return; }

                _saleReport.PrintSaleMatrixInternalControl(printerName, [saleInvoiceRpt]);
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }
    /// <summary>
    /// Unlike the other three row handlers, this one fetches a PreSaleRPT and uses the default
    /// installed printer without asking. It hands the built PrintDocument to ReportDocumentView
    /// instead of printing here; SetPassObject sends the document together with NavParameter, and
    /// SetViewGoBack returns to this view.
    /// </summary>
    private async void PrintInternalControlDual(PreSaleBind preSaleBind)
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

            var path = $"{_prefix}{_version}/{_presale}/{preSaleBind.Id}";
            var preSaleRpt = await _apiService.GetEntityAsync<PreSaleRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (preSaleRpt is not null)
            {
                var printerName = _printDialogService.GetDefaultInstalledPrinterName();
                PrintDocument printDocument = _sWFPreSalePrintService.InternalControlDual(printerName, [preSaleRpt], _variableService.ShopRuleRTO, _variableService.SaleSettingRTO);
                _navigationService.HavingParameter(x => x
                .SetMaxItemSelect(1)
                .SetPassObject(printDocument, NavParameter)
                .SetViewGoBack(typeof(VisualizePreSaleView)))
                .Navigate<ReportDocumentView>();
            }
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Deletes one row after the user confirms with OK; any other answer does nothing and creates
    /// no token source. The row leaves the list only when DeleteAsync reports success. Single
    /// throws unless exactly one row has that id, and the catch then shows that message.
    /// </summary>
    private async void DeletePreSale(PreSaleBind preSaleBind)
    {
        if (preSaleBind is null) return;

        var resp = _messageService.ShowConfirmation(Lang.ReallyIntendsToDelete + "?", Lang.Delete);
        if (resp == System.Windows.MessageBoxResult.OK)
        {
            _cancelTokenSource = new();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                var path = $"{_prefix}{_version}/{_presale}/{preSaleBind.Id}";
                IsBusy = true;
                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                IsBusy = false;
                if (!isSuccess) return;

                PreSalesCollection.Remove(PreSalesCollection
                    .Where(x => x.Id == preSaleBind.Id).Single());
                _statusNotifyService.ShowSuccess(Lang.UpdateSuccessful);
            }
            catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
            finally { _cancelTokenSource.Dispose(); }
        }
    }

    private void SelecteItem(PreSaleBind preSale)
    {
        if (preSale is not null)
        {

        }
    }

    /// <summary>
    /// Loads the boxes of the current shop. The _offset text follows the shop id directly, then 0,
    /// then _limit and LimitItem.
    /// </summary>
    private async void LoadBoxCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            var path = $"{_prefix}{_version}/{_boxes}/{_shop}/{_variableService.ShopRTO.Id}{_offset}/0{_limit}/{_variableService.LimitItem}";
            IsBusy = true;
            IEnumerable<BoxRTO> response = await _apiService.GetListAsync<BoxRTO>(path, _variableService.Token, cancelTokenSource.Token);
            // AutoMapper turns each BoxRTO into a BoxBind. The list is cleared only after the call
            // and the mapping succeed, so a failure keeps the previous entries.
            var collection = _mapper.Map<List<BoxBind>>(response);

            BoxCollection.Clear();
            BoxCollection.AddRange(collection);
            IsBusy = false;
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Shared by every tab of CalculatePreSales. The grid and TotalPreSale change only after the
    /// GET and the mapping succeed; an empty result clears the grid and sets the total to 0.
    /// </summary>
    private async void GetPreSaleCollection(string path)
    {
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;
            var response = await _apiService.GetListAsync<PreSaleRTO>(path, _variableService.Token, _cancelTokenSource.Token);
            var collection = _mapper.Map<IEnumerable<PreSaleBind>>(response);
            PreSalesCollection.Clear();
            PreSalesCollection.AddRange(collection);
            // Example: TotalNet values 10.50 and 4.25 give 14.75.
            TotalPreSale = PreSalesCollection.Sum(x => x.TotalNet);
            IsBusy = false;
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Single-entity variant: the list ends up holding only the mapped pre-sale, and the total
    /// equals its TotalNet.
    /// </summary>
    private async void GetPreSaleEntity(string path)
    {
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;
            var response = await _apiService.GetEntityAsync<PreSaleRTO>(path, _variableService.Token, _cancelTokenSource.Token);
            var entity = _mapper.Map<PreSaleBind>(response);
            PreSalesCollection.Clear();
            PreSalesCollection.Add(entity);
            TotalPreSale = PreSalesCollection.Sum(x => x.TotalNet);
            IsBusy = false;
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { _cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Operation types are requested with subclass/2 appended after the offset and limit segments.
    /// </summary>
    private async void LoadOperationTypeCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            var path = $"{_prefix}{_version}/{_operationtypes}{_offset}/0{_limit}/{_variableService.LimitItem}/{_subclass}/2";
            IsBusy = true;
            IEnumerable<OperationTypeRTO> operationTypeRTOs = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<OperationTypeBind>>(operationTypeRTOs);

            OperationTypeCollection.Clear();
            OperationTypeCollection.AddRange(collection);
            IsBusy = false;
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Loads the money list with the same offset 0 and LimitItem paging as the box list.
    /// </summary>
    private async void LoadMoneyCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            var path = $"{_prefix}{_version}/{_money}{_offset}/0{_limit}/{_variableService.LimitItem}";
            IsBusy = true;
            IEnumerable<MoneyRTO> response = await _apiService.GetListAsync<MoneyRTO>(path, _variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<MoneyBind>>(response);

            MoneyCollection.Clear();
            MoneyCollection.AddRange(collection);
            IsBusy = false;
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Shops are paged with a fixed limit of 100 rather than LimitItem.
    /// </summary>
    private async void LoadShopCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            var path = $"{_prefix}{_version}/{_shops}{_offset}/0{_limit}/100";
            IsBusy = true;
            IEnumerable<ShopRTO> shops = await _apiService.GetListAsync<ShopRTO>(path, _variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<ShopBind>>(shops);

            ShopCollection.Clear();
            ShopCollection.AddRange(collection);
            IsBusy = false;
        }
        catch (Exception ex) { IsBusy = false; _statusNotifyService.ShowError(ex.Message); }
        finally { cancelTokenSource.Dispose(); }
    }

    /// <summary>
    /// Ticks or unticks every pre-sale row after the base handling; ProcessAsync reads these
    /// IsSelected flags. ToList is there because ObservableCollection has no ForEach.
    /// </summary>
    public override void SelectAllItems(bool value)
    {
        base.SelectAllItems(value);
        PreSalesCollection.ToList().ForEach(x => x.IsSelected = value);
    }

    /// <summary>
    /// Clears NavParameter on each arrival, then keeps an incoming NavigationParameter; if its
    /// ObjectModel holds another NavigationParameter, the inner one wins. Any other parameter type
    /// leaves NavParameter null.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);

        NavParameter = null;

        if (parameter is NavigationParameter nav)
        {
            NavParameter = nav;
            if (nav.ObjectModel is NavigationParameter nav2)
            {
                NavParameter = nav2;
            }
        }
    }

    /// <summary>
    /// Navigates to the ViewGoBack stored in NavParameter, so it depends on OnNavigateToAsync
    /// having received a NavigationParameter.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();

        _navigationService.Navigate(NavParameter.ViewGoBack);
    }

    #region Declaraciones
    //Varables privadas
    DateTime datefrom;
    DateTime dateTo;
    decimal _totalPreSale;
    int _boxSectedId;
    int _customerAccountId;
    int _moneySectedId;
    int _operationTypeSectedId;
    int _tabPageIndex;
    ObservableCollection<BoxBind> _boxCollection;
    ObservableCollection<MoneyBind> _moneyCollection;
    ObservableCollection<OperationTypeBind> _operationTypeCollection;
    ObservableCollection<PreSaleBind> _presaleCollection;

    /// <summary>
    /// Route segment literals, joined after _prefix and _version to form the API paths used above.
    /// </summary>
    private readonly string _presale = "presale";
    private readonly string _box = "box";
    private readonly string _shops = "shops";
    private readonly string _shop = "shop";
    private readonly string _datefrom = "datefrom";
    private readonly string _dateto = "dateto";
    private readonly string _operationtype = "operationtype";
    private readonly string _operationtypes = "operationtypes";
    private readonly string _money = "money";
    private readonly string _customeraccount = "customeraccount";
    private readonly string _report = "report";
    private readonly string _internalControl = "internalcontrol";
    private readonly string _person = "person";
    private readonly string _saleId = "saleId";
    private readonly string _min = "min";
    private readonly string _max = "max";
    private readonly string _range = "range";
    /// <summary>
    /// Segment of the conversion POST in ProcessAsync.
    /// </summary>
    private readonly string _convertToTale = "convert-to-sale";
    private readonly string _boxes = "boxes";
    private readonly string _subclass = "subclass";

    // Services
    private readonly IPrintDialogService _printDialogService;
    private readonly ISWFPreSalePrintService _sWFPreSalePrintService;
    private readonly ISWFSalePrintService _sWFSalePrintService;
    private readonly ISaleReport _saleReport;
    private readonly IComponentNavigationService _componentNavigationService;
    private readonly string _customerToken;
    /// <summary>
    /// Token for the print-menu handshake, fixed once per instance like the customer and person
    /// tokens.
    /// </summary>
    private string _salePrintToken = Guid.NewGuid().ToString();

    // Otras variables
    string _customerName;
    string _internalNumber;
    string _invoiceNumber;
    public string _personToken;
    int _personId;
    string _personName;
    ObservableCollection<ShopBind> _shopCollection;
    int _shopSelectedId;
    string _rangeSince;
    string _rangueUntil;
    #endregion
}
