/*
 * Drives a purchase-invoice report screen where the user picks one search criterion per tab, such
 * as a box, shop, operation type, provider, invoice number or internal number, and gets back the
 * matching purchases with their totals. The constructor fills the lookup lists for box, shop,
 * operation type and money from the API. Calculate checks the active tab's inputs, builds a REST
 * path and hands it to GetPurchaseCollection, which replaces PurchaseCollection and recomputes the
 * three totals. Row commands then act on those loaded items: delete, copy number, clear the
 * exported flag, pick, or export selected withholdings to a JSON file and flag them as exported.
 */
using AutoMapper;
using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.ReportViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using Freedom.Utility.Models.Retencion.Import;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Windows;
using System.Windows.Input;
namespace Freedom.UICore.ViewModels.ReportViews
{
    /// <summary>
    /// View model behind VisualizePurchaseView; it relies on services, _prefix, _version,
    /// _cancelTokenSource and NavParameter supplied by BaseViewModel.
    /// </summary>
    public class VisualizePurchaseViewModel : BaseViewModel
    {
        #region Constructors

        public VisualizePurchaseViewModel()
        {
            PageTitle = new PageTitle(Lang.VisualizePurchaseInvoice, MaterialDesignIcons.ReceiptTextCheckOutline);
            MoneyCollection = [];
            BoxCollection = [];
            ShopCollection = [];
            OperationTypeCollection = [];
            PurchaseCollection = [];
            // Both range ends start at the current UTC instant; Calculate later widens them to
            // whole days before querying.
            Datefrom = DateTime.UtcNow;
            DateTo = DateTime.UtcNow;
            // Seeds the invoice-number field with the same mask pattern that CopyInvoiceNumber
            // uses for formatting.
            InvoiceNumber = "000-000-0000000";
            CalculateCommand = new RelayCommand(Calculate);
            ProviderCommand = new RelayCommand(ProviderSearch);
            ExportRetentionCommand = new RelayCommand(ExportRetention);
            DeleteInvoiceCommand = new RelayCommand<PurchaseBind>(DeletePurchaseAsync);
            SelectCommand = new RelayCommand<PurchaseBind>(SelectPurchaseItem);
            CopyInvoiceNumberCommand = new RelayCommand<PurchaseBind>(CopyInvoiceNumber);
            CancelExportedStatusCommand = new RelayCommand<PurchaseBind>(CancelExportedStatus);
            // A fresh GUID per instance, so provider-search replies sent under this token reach
            // only this view model's handler.
            _sendProviderMessageToken = Guid.NewGuid().ToString();
            // The four loaders are async void and not awaited, so they run concurrently; each
            // uses its own cancellation source and toggles IsBusy independently.
            LoadBoxCollection();
            LoadShopCollection();
            LoadOperationTypeCollection();
            LoadMoneyCollection();
        }

        #endregion

        #region Commands

        public ICommand CalculateCommand { get; set; }
        public ICommand ProviderCommand { get; set; }
        public ICommand SelectCommand { get; private set; }
        public ICommand DeleteInvoiceCommand { get; private set; }
        public ICommand ViewInvoiceCommand { get; private set; }
        public ICommand SendByEmailCommand { get; private set; }
        public ICommand ExportRetentionCommand { get; private set; }
        public ICommand CopyInvoiceNumberCommand { get; private set; }
        public ICommand CancelExportedStatusCommand { get; private set; }

        #endregion

        #region Properties

        /// <summary>
        /// Messenger token shared by ProviderSearch (registration and navigation) so the search
        /// view's reply can be routed back here.
        /// </summary>
        private string _sendProviderMessageToken;
        private int _boxSectedId;
        private int _operationTypeSectedId;
        private DateTime _dateFrom;
        private int _moneySelectedId;
        private DateTime _dateTo;
        private int _tabPageIndex;
        private int _providerId;
        private string _providerName;
        private string _internalNumber;
        private string _invoiceNumber;
        private ObservableCollection<MoneyBind> _moneyCollection;
        private ObservableCollection<BoxBind> _boxCollection;
        private ObservableCollection<OperationTypeBind> _operationTypeCollection;
        private ObservableCollection<PurchaseBind> _purchaseCollection;
        private decimal _totalPurchase;
        private decimal _totalVAT;
        private decimal _totalWithholdingTax;
        private ObservableCollection<ShopBind> _shopCollection;
        private int _shopSelectedId;

        public int MoneySelectedId
        {
            get { return _moneySelectedId; }
            set { SetProperty(ref _moneySelectedId, value); }
        }
        public int BoxSelectedId
        {
            get { return _boxSectedId; }
            set { SetProperty(ref _boxSectedId, value); }
        }
        public int ShopSelectedId
        {
            get { return _shopSelectedId; }
            set { SetProperty(ref _shopSelectedId, value); }
        }
        public int OperationTypeSelectedId
        {
            get { return _operationTypeSectedId; }
            set { SetProperty(ref _operationTypeSectedId, value); }
        }
        public DateTime Datefrom
        {
            get { return _dateFrom; }
            set { SetProperty(ref _dateFrom, value); }
        }
        public DateTime DateTo
        {
            get { return _dateTo; }
            set { SetProperty(ref _dateTo, value); }
        }
        /// <summary>
        /// Selects which criterion Calculate uses: 0 box, 1 shop, 2 operation type, 3 provider, 4
        /// invoice number, 5 internal number; any other value makes Calculate do nothing.
        /// </summary>
        public int TabPageIndex
        {
            get { return _tabPageIndex; }
            set { SetProperty(ref _tabPageIndex, value); }
        }
        /// <summary>
        /// Set only through the provider search callback; 0 means no provider chosen and blocks tab
        /// 3.
        /// </summary>
        public int ProviderId {  get { return _providerId; } set { SetProperty(ref _providerId, value); } }
        public string ProviderName
        {
            get { return _providerName; }
            set { SetProperty(ref _providerName, value); }
        }
        public string InternalNumber
        {
            get { return _internalNumber; }
            set { SetProperty(ref _internalNumber, value); }
        }
        public string InvoiceNumber
        {
            get { return _invoiceNumber; }
            set { SetProperty(ref _invoiceNumber, value); }
        }
        public ObservableCollection<MoneyBind> MoneyCollection
        {
            get { return _moneyCollection; }
            set { SetProperty(ref _moneyCollection, value); }
        }
        public ObservableCollection<BoxBind> BoxCollection
        {
            get { return _boxCollection; }
            set { SetProperty(ref _boxCollection, value); }
        }
        public ObservableCollection<ShopBind> ShopCollection
        {
            get { return _shopCollection; }
            set { SetProperty(ref _shopCollection, value); }
        }
        public ObservableCollection<OperationTypeBind> OperationTypeCollection
        {
            get { return _operationTypeCollection; }
            set { SetProperty(ref _operationTypeCollection, value); }
        }
        public ObservableCollection<PurchaseBind> PurchaseCollection
        {
            get { return _purchaseCollection; }
            set { SetProperty(ref _purchaseCollection, value); }
        }
        /// <summary>
        /// The three totals are recomputed only in GetPurchaseCollection, as sums over the whole
        /// loaded PurchaseCollection.
        /// </summary>
        public decimal TotalPurchase
        {
            get { return _totalPurchase; }
            set { SetProperty(ref _totalPurchase, value); }
        }
        public decimal TotalVAT
        {
            get { return _totalVAT; }
            set { SetProperty(ref _totalVAT, value); }
        }
        public decimal TotalWithholdingTax
        {
            get { return _totalWithholdingTax; }
            set { SetProperty(ref _totalWithholdingTax, value); }
        }

        /// <summary>
        /// Fixed path segments combined with _prefix and _version to form the API routes used
        /// below.
        /// </summary>
        private readonly string _purchases = "purchases";
        private readonly string _money = "money";
        private readonly string _box = "box";
        private readonly string _operationType = "operationtype";
        private readonly string _shop = "shop";
        private readonly string _datefrom = "datefrom";
        private readonly string _dateto = "dateto";
        private readonly string _provider = "provider";
        private readonly string _invoice = "invoice";
        private readonly string _withholdingtax = "withholdingtax";
        private readonly string _importacion = "importacion";
        private readonly string _shops = "shops";
        private readonly string _exported = "exported";

        #endregion

        #region Methods


        /// <summary>
        /// Loads the boxes of the current shop, taken from _variableService.ShopRTO, into
        /// BoxCollection. On any failure, including the timeout cancellation, the error message is
        /// shown and the collection keeps its previous contents.
        /// </summary>
        private async void LoadBoxCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // Example: for shop id 4 the route ends in Boxes/shop/4/offset/0/limit/ followed
                // by LimitItem. The cast to ShopDto is done inside the try, so a failed cast is
                // reported like any other load error.
                string path = $"{_prefix}{_version}/Boxes/shop/{((ShopDto)_variableService.ShopRTO).Id}/offset/0/limit/{_variableService.LimitItem}";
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
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Loads the shop list for the shop tab; errors are shown and leave ShopCollection as it
        /// was.
        /// </summary>
        private async void LoadShopCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // The page size here is the literal 100, not _variableService.LimitItem as in the
                // other loaders.
                string path = $"{_prefix}{_version}/{_shops}{_offset}/0{_limit}/100";
                IsBusy = true;
                var response = await _apiService.GetListAsync<ShopRTO>(path, _variableService.Token, cancelTokenSource.Token);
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
            finally
            {
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Loads operation types for the operation-type tab, with errors handled like the other
        /// loaders.
        /// </summary>
        private async void LoadOperationTypeCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                // The subclass segment is the constant 1, so only operation types of that subclass
                // are requested.
                string path = $"{_prefix}{_version}/OperationTypes/offset/0/limit/{_variableService.LimitItem}/subclass/{1}";
                IsBusy = true;
                var response = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);
                var collection = _mapper.Map<List<OperationTypeBind>>(response);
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
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Loads currencies; every search tab except invoice and internal number needs one chosen,
        /// because MoneySelectedId 0 is rejected.
        /// </summary>
        private async void LoadMoneyCollection()
        {
            var cancelTokenSource = new CancellationTokenSource();
            cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                string path = $"{_prefix}{_version}/Money/offset/0/limit/{_variableService.LimitItem}";
                IsBusy = true;
                var response = await _apiService.GetListAsync<MoneyRTO>(path, _variableService.Token, cancelTokenSource.Token);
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
                cancelTokenSource.Dispose();
            }
        }

        /// <summary>
        /// Opens the provider search view and waits for its reply over the messenger instead of a
        /// return value.
        /// </summary>
        private void ProviderSearch()
        {
            // The handler is registered before navigating, so a reply sent as soon as the search
            // view closes is not lost. Only the first provider in the message is used; an empty
            // message leaves ProviderId and ProviderName unchanged.
            WeakMessengerPlus.RegisterPlus<VMSendMessage<ProviderBind>, string>(WeakReferenceMessenger.Default, this, _sendProviderMessageToken, (r, m) =>
            {
                var provider = m.Value.FirstOrDefault();
                if (provider != null)
                {
                    ProviderId = provider.Id;
                    ProviderName = provider.Name;
                }

                // Focus returns to the provider text box whether or not a provider came back.
                _focusService.SetTextboxFocus("txtProvider");
            });
            // The search view gets this view's type to go back to, the current NavParameter so it
            // can be handed back, and the token its reply must use.
            _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(VisualizePurchaseView)).SetPassObject(NavParameter).SetMessageToken(_sendProviderMessageToken)).Navigate<ProviderSearchView>();
        }

        /// <summary>
        /// Checks that the active tab's required selections are non-zero, shows a warning and stops
        /// at the first one that is missing, and otherwise starts an async load through
        /// GetPurchaseCollection. It does not wait for that load.
        /// </summary>
        private void Calculate()
        {
            // The start is moved to the first moment of its day and the end to the last, then both
            // are converted to UTC before being formatted for the URL. This way a single-day range
            // covers the whole local day.
            string datefrom = Datefrom.SetTimeFirstOfDay().ToUniversalTime().ToUrlDatetime();
            string dateto = DateTo.SetTimeEndOfDay().ToUniversalTime().ToUrlDatetime();
            string path = "";
            switch (TabPageIndex)
            {
                case 0:
                    if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        return;
                    }

                    if (BoxSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.BoxIsInvalid);
                        return;
                    }

                    // Example: box 3 and money 1 produce
                    // purchases/box/3/money/1/datefrom/{start}/dateto/{end} after the prefix and
                    // version; cases 1 to 3 differ only in the segment and id.
                    path = $"{_prefix}{_version}/{_purchases}/{_box}/{BoxSelectedId}/{_money}/{MoneySelectedId}/{_datefrom}/{datefrom}/{_dateto}/{dateto}";
                    GetPurchaseCollection(path);
                    break;
                case 1:
                    if (ShopSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.ShopIsInvalid);
                        return;
                    }

                    if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        return;
                    }

                    path = $"{_prefix}{_version}/{_purchases}/{_shop}/{ShopSelectedId}/{_money}/{MoneySelectedId}/{_datefrom}/{datefrom}/{_dateto}/{dateto}";
                    GetPurchaseCollection(path);
                    break;
                case 2:
                    if (OperationTypeSelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.OperationTypeIsInvalid);
                        return;
                    }

                    if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        return;
                    }

                    path = $"{_prefix}{_version}/{_purchases}/{_operationType}/{OperationTypeSelectedId}/{_money}/{MoneySelectedId}/{_datefrom}/{datefrom}/{_dateto}/{dateto}";
                    GetPurchaseCollection(path);
                    break;
                case 3:
                    if (ProviderId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.ProviderIsInvalid);
                        return;
                    }

                    if (MoneySelectedId == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.moneyIsInvalid);
                        return;
                    }

                    path = $"{_prefix}{_version}/{_purchases}/{_provider}/{ProviderId}/{_money}/{MoneySelectedId}/{_datefrom}/{datefrom}/{_dateto}/{dateto}";
                    GetPurchaseCollection(path);
                    break;
                case 4:
                    // Rejects an empty field or one where ExtractLongFromString yields 0; the date
                    // range and currency are not used for this tab.
                    if (string.IsNullOrEmpty(InvoiceNumber) || InvoiceNumber.ExtractLongFromString() == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.InvoiceNumberIsNotValid);
                        return;
                    }

                    // Only the number extracted from the text is sent, so the mask's separators
                    // never reach the URL.
                    path = $"{_prefix}{_version}/{_purchases}/{_invoice}/{InvoiceNumber.ExtractLongFromString()}";
                    GetPurchaseCollection(path);
                    break;
                case 5:
                    if (string.IsNullOrEmpty(InternalNumber) || InternalNumber.ExtractLongFromString() == 0)
                    {
                        _statusNotifyService.ShowWarning(Lang.InternalControlIsInvalid);
                        return;
                    }

                    // The internal control number goes directly after the purchases segment with
                    // no keyword, which sets this route apart from the invoice route.
                    path = $"{_prefix}{_version}/{_purchases}/{InternalNumber.ExtractLongFromString()}";
                    GetPurchaseCollection(path);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Copies a row's invoice number to the clipboard in the 000-000-0000000 pattern; clipboard
        /// errors are shown rather than thrown.
        /// </summary>
        private void CopyInvoiceNumber(PurchaseBind? bind)
        {
            if (bind == null) return;
            try
            {
                Clipboard.Clear();
                // The custom format pads to 13 digits, so 1000000123 becomes 000-100-0000123.
                Clipboard.SetText(bind.InvoiceNum.ToString("000-000-0000000"));
            }
            catch (Exception e)
            {
                _statusNotifyService.ShowError(e.Message);
            }
        }

        /// <summary>
        /// Deletes one purchase on the server after the user confirms; any result other than OK
        /// aborts before a request is made.
        /// </summary>
        private async void DeletePurchaseAsync(PurchaseBind? purchaseBind)
        {
            if (purchaseBind == null) return;
            // Waits for the user's answer to the confirmation dialog before any request is sent.
            var question = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
            if (question != MessageBoxResult.OK) return;
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                string path = $"{_prefix}{_version}/{_purchases}/{purchaseBind.Id}";
                var response = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                // A false response leaves the list untouched, so the row is removed locally only
                // after the server accepts the deletion.
                if (!response) { IsBusy = false; return; }
                // Removes every row with that Id; the totals keep the values from the last search.
                PurchaseCollection.RemoveAll(item => item.Id == purchaseBind.Id);
                _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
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
        /// Sends a DELETE to the withholdingtax/exported route for one purchase, so its retention
        /// can be exported again.
        /// </summary>
        private async void CancelExportedStatus(PurchaseBind? purchaseBind)
        {
            // Rows not currently flagged as exported are ignored, so no request is made for them.
            if (purchaseBind == null || !purchaseBind.RetentionExport) return;
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var path = $"{_prefix}{_version}/{_withholdingtax}/{_exported}/{purchaseBind.Id}";
                var isSuccess = await _apiService.DeleteAsync(path, _variableService.Token, _cancelTokenSource.Token);
                if (!isSuccess) { IsBusy = false; return; }
                // Clears the flag on every loaded row with the same Id, not only on the instance
                // passed in.
                foreach (var item in PurchaseCollection)
                {
                    if (item.Id == purchaseBind.Id) { item.RetentionExport = false; }
                }
                _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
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
        /// Runs a search path built by Calculate and replaces the results; shared by all six tabs.
        /// </summary>
        private async void GetPurchaseCollection(string path)
        {
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            try
            {
                IsBusy = true;
                var response = await _apiService.GetListAsync<PurchaseRTO>(path, _variableService.Token,_cancelTokenSource.Token);
                // The list is cleared only after the request succeeds, so a failed or timed-out
                // search keeps the previous results and totals.
                PurchaseCollection.Clear();
                var purchases = _mapper.Map<List<PurchaseBind>>(response);
                PurchaseCollection.AddRange(purchases);
                // Example: rows with Total 100.00 and 50.50 give TotalPurchase 150.50; VAT and
                // withholding are summed the same way.
                TotalPurchase = PurchaseCollection.Sum(x => x.Total); 
                TotalVAT = PurchaseCollection.Sum(x => x.TotalTax);
                TotalWithholdingTax = PurchaseCollection.Sum(x => x.TotalRetention);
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
        /// Applies select-all to every loaded purchase, which decides the set ExportRetention will
        /// export.
        /// </summary>
        public override void SelectAllItems(bool value)
        {
            base.SelectAllItems(value);
            PurchaseCollection.ToList().ForEach(x => x.IsSelected = value);
        }

        /// <summary>
        /// Exports the withholding data of the selected purchases to a user-chosen file, then tells
        /// the server they were exported.
        /// </summary>
        private async void ExportRetention()
        {
            var selected = PurchaseCollection.Where(x => x.IsSelected).ToList();
            // Nothing happens, not even the dialog, when no row is selected.
            if(selected == null || selected.Count == 0) return;
            // Whatever extension the user picks, the content written is JSON.
            SaveFileDialog dialog = new()
            {
                Title = Lang.PurchaseTaxWithholding,
                Filter = "Txt files(.txt)|*.txt|Json files(.json)|*.json|all Files(*.*)|*.*",
                DefaultExt = ".txt",
                AddExtension = true
            };

            if (dialog.ShowDialog() == true)
            {
                string filePath = dialog.FileName;
                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                // Selected ids become repeated query keys: ids 5 and 9 give ids=5&ids=9.
                var queryString = string.Join("&", selected.Select(n => $"ids={n.Id}").ToArray());
                try
                {
                    IsBusy = true;

                    var path = $"{_prefix}{_version}/{_withholdingtax}/{_importacion}?{queryString}";
                    var response = await _apiService.GetListAsync<ImportacionRetencion>(path, _variableService.Token, _cancelTokenSource.Token);

                    // Each returned record gets creation attributes set from the local clock, as a
                    // date and as a date-time.
                    foreach (var item in response)
                    {
                        item.Atributos = new Atributos()
                        {
                            FechaCreacion = DateTime.Now.ToString("yyyy-MM-dd"),
                            FechaHoraCreacion = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        };
                    }
                    // Null properties are omitted and output is indented (see JsonOptions); the
                    // file is written before the server is told, so it exists even if the next
                    // call fails.
                    System.IO.File.WriteAllText(filePath, JsonSerializer.Serialize(response, JsonOptions()));


                    // A second timeout source is created so the POST gets its own full timeout
                    // after the first request.
                    _cancelTokenSource = new CancellationTokenSource();
                    _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                    var pathexported = $"{_prefix}{_version}/{_withholdingtax}/{_exported}";
                    var lst = selected.Select(x => x.Id);
                    // All selected ids are posted, including those with no retention.
                    var success = await _apiService.PostAsync(pathexported, lst, _variableService.Token, _cancelTokenSource.Token);
                    if (!success) { IsBusy = false; return; }
                    // Only rows with a positive TotalRetention are flagged locally as exported,
                    // although every selected id was sent.
                    foreach (var item in selected)
                    {
                        if (item.TotalRetention > 0)
                        {
                            item.RetentionExport = true;
                        }
                    }

                    _statusNotifyService.ShowSuccess("exportado con exito");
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
        }

        /// <summary>
        /// Used when this view was opened as a picker: returns the chosen purchase by message and
        /// by callback, then goes back.
        /// </summary>
        private void SelectPurchaseItem(PurchaseBind? purchase)
        {
            if (purchase == null) return;
            // Sent under the token from NavParameter, so only the handler that opened this view
            // receives the selected purchase.
            WeakReferenceMessenger.Default.Send(new VMSendMessage<PurchaseBind>([purchase]), NavParameter.SendMessageToken);
            NavParameter.CallBack?.Invoke(purchase);
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        /// <summary>
        /// Builds new serializer options on each call: nulls are skipped when writing and output is
        /// indented.
        /// </summary>
        private JsonSerializerOptions JsonOptions()
        {
            var options = new JsonSerializerOptions
            {
                DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull,
                WriteIndented = true,
            };
            return options;
        }

        #endregion
        #region Navigations
        /// <summary>
        /// Sets the page title and takes the navigation parameter, unwrapping one level of nesting.
        /// </summary>
        public override void OnNavigateToAsync(object parameter)
        {
            base.OnNavigateToAsync(parameter);
            _topBarService.SetPageTitle(PageTitle);
            // Cleared first so a navigation without a NavigationParameter does not keep the
            // previous one.
            NavParameter = null;
            if (parameter is NavigationParameter n1)
            {
                NavParameter = n1;
                // When the parameter's ObjectModel is itself a NavigationParameter, the inner one
                // wins; this is the case when the NavParameter handed on by ProviderSearch comes
                // back wrapped.
                if (n1.ObjectModel is NavigationParameter n2)
                {
                    NavParameter = n2;
                }
            }
        }
        /// <summary>
        /// Returns to the view recorded in NavParameter.ViewGoBack after the base handling.
        /// </summary>
        public override void GoBack()
        {
            base.GoBack();
            _navigationService.Navigate(NavParameter.ViewGoBack);
        }

        #endregion
    }
}
