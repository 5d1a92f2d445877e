using CommunityToolkit.Mvvm.Input;
using Freedom.Core.AdvancedMethod;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Enums;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews;

/// <summary>
/// Purchase entry: the supplier, the supplier's invoice number, the operation type and the lines in
/// PurchaseCollection, where only rows with IsPopulate set count. Finishing goes through
/// PurchaseFinishView, whose answer comes back through the navigation callback and is posted to
/// purchases.
/// </summary>
public class PurchaseViewModel : BaseViewModel
{
    private readonly string _purchases = "purchases";
    private ObservableCollectionPlus<PurchaseItemBind> _purchaseCollection;
    private ObservableCollection<OperationTypeBind> _operationTypeCollection;
    private ProviderBind _providerBind;
    private string _invoiceNumber;
    private int _operationTypeSelectedId;
    private decimal _totalPurchase;
    private decimal _totalTax;
    private bool _isCellEditing = false;
    private int _columnIndex = -1;
    private int _rowIndex = -1;

    public PurchaseViewModel()
    {
        PageTitle = new(Lang.Purchase, MaterialDesignIcons.TruckDeliveryOutline);
        SearchProviderCommand = new RelayCommand(SearchProvider);
        FinishCommand = new RelayCommand(Finish);
        DeleteRowCommand = new RelayCommand<PurchaseItemBind>(DeleteRow);
        ProviderBind = new ProviderBind();
        OperationTypeCollection = [];
        PurchaseCollection = new ObservableCollectionPlus<PurchaseItemBind>();
        PurchaseCollection.CollectionChanged += PurchaseCollection_CollectionChanged;
        PurchaseCollection.ItemChanged += PurchaseCollection_ItemChanged;
        AddInitialRows();
        LoadOperationTypeCollection();
        _keysService.Subscribe<PurchaseViewModel>(KeysService_PressKey);
    }

    #region Events

    /// <summary>Asks the view to select the cell at a row and column index.</summary>
    public event Action<int, int> SelectDgCell;

    /// <summary>Asks the view to focus the code cell of the first row that is not populated.</summary>
    public event Action SelectDgFreeCell;

    /// <summary>Asks the view for the grid row that shows the line with the given RowId.</summary>
    public event Func<Guid, DataGridRow?> FilterDGbyItemId;

    #endregion

    #region Commands

    public ICommand SearchProviderCommand { get; private set; }
    public ICommand FinishCommand { get; private set; }
    public ICommand DeleteRowCommand { get; private set; }

    #endregion

    #region Properties

    public ObservableCollectionPlus<PurchaseItemBind> PurchaseCollection
    {
        get => _purchaseCollection;
        set => SetProperty(ref _purchaseCollection, value);
    }

    public ObservableCollection<OperationTypeBind> OperationTypeCollection
    {
        get => _operationTypeCollection;
        set => SetProperty(ref _operationTypeCollection, value);
    }

    public ProviderBind ProviderBind
    {
        get => _providerBind;
        set => SetProperty(ref _providerBind, value);
    }

    public string InvoiceNumber
    {
        get => _invoiceNumber;
        set => SetProperty(ref _invoiceNumber, value);
    }

    public int OperationTypeSelectedId
    {
        get => _operationTypeSelectedId;
        set => SetProperty(ref _operationTypeSelectedId, value);
    }

    public decimal TotalPurchase
    {
        get => _totalPurchase;
        set => SetProperty(ref _totalPurchase, value);
    }

    public decimal TotalTax
    {
        get => _totalTax;
        set => SetProperty(ref _totalTax, value);
    }

    #endregion

    #region Methods

    private void KeysService_PressKey(Keys keys)
    {
        switch (keys)
        {
            case Keys.F5:
                SearchProvider();
                break;
            case Keys.F12:
                Finish();
                break;
            case Keys.Alt_Add:
                SelectDgFreeCell?.Invoke();
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// The provider search comes back to this screen and hands the chosen supplier to
    /// OnProviderCallBack.
    /// </summary>
    private void SearchProvider()
    {
        _navigationService.HavingParameter(x => x.SetViewGoBack(typeof(PurchaseView)).SetCallBack(OnProviderCallBack)).Navigate<ProviderSearchView>();
    }

    private void OnProviderCallBack(object? obj)
    {
        if (obj is ProviderBind providerBind)
        {
            ProviderBind = providerBind;
        }
    }

    /// <summary>
    /// The purchase types are the operation types of subclass 1, as on the purchase report screen.
    /// </summary>
    private async void LoadOperationTypeCollection()
    {
        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            string path = $"{_prefix}{_version}/OperationTypes/offset/0/limit/{_variableService.LimitItem}/subclass/{1}";
            IsBusy = true;
            var response = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, _cancelTokenSource.Token);
            OperationTypeCollection.Clear();
            OperationTypeCollection.AddRange(_mapper.Map<List<OperationTypeBind>>(response));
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
    /// Looks up a product by its code through the sale's product endpoint and fills the row whose
    /// RowId equals rowId with its name, cost price and tax rate, quantity 1. A product in another
    /// currency than the session's is refused.
    /// </summary>
    private async Task<bool> GetProductByCode(string code, Guid rowId)
    {
        if (string.IsNullOrEmpty(code)) return false;

        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            var path = $"{_prefix}{_version}/products/item/code/{code.Replace("'", "-").ToUrlEncodeClient()}/pricelevel/1";
            IsBusy = true;
            var product = await _apiService.GetEntityAsync<ProductItem>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;
            if (product is null)
            {
                _statusNotifyService.ShowError(Lang.ProductCodeIsInvalid);
                return false;
            }
            if (product.MoneyId != _variableService.MoneyRTO.Id)
            {
                _statusNotifyService.ShowError(Lang.ProductCurrencyIsInvalid);
                return false;
            }

            var item = PurchaseCollection.FirstOrDefault(x => x.RowId == rowId);
            if (item is null) return false;
            // IsPopulate is set first, so the totals that follow the amounts already count the line.
            item.IsPopulate = true;
            item.ProductId = product.Id;
            item.Code = product.Code;
            item.Name = product.Name;
            item.TaxRate = product.TaxRate;
            item.CostPrice = product.CostPrice;
            item.Quantity = 1;
            return true;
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
    /// Enter moves through the grid: a code in column 0 is looked up and the cursor goes to its
    /// quantity; quantity, cost price and tax rate (columns 2 to 4) go on to the next one, and the
    /// tax rate to the code of the next row, which is added when the row is the last. Outside an
    /// edit, Enter acts as Tab.
    /// </summary>
    public async void DG_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter) return;
        e.Handled = true;
        if (!_isCellEditing)
        {
            var tabKeyEvent = new KeyEventArgs(e.KeyboardDevice, e.InputSource, e.Timestamp, Key.Tab)
            {
                RoutedEvent = Keyboard.KeyDownEvent
            };
            InputManager.Current.ProcessInput(tabKeyEvent);
            return;
        }
        if (sender is not DataGrid grid || grid.CurrentItem is not PurchaseItemBind item) return;

        switch (_columnIndex)
        {
            case 0:
                if (e.OriginalSource is not TextBox txt) return;
                var code = txt.Text.Trim();
                grid.CommitEdit();
                if (!await GetProductByCode(code, item.RowId)) return;
                SelectDgCell?.Invoke(FilterDGbyItemId?.Invoke(item.RowId)?.GetIndex() ?? _rowIndex, 2);
                break;
            case 2:
            case 3:
                grid.CommitEdit();
                SelectDgCell?.Invoke(_rowIndex, _columnIndex + 1);
                break;
            case 4:
                grid.CommitEdit();
                if (_rowIndex >= PurchaseCollection.Count - 1)
                {
                    AddRow();
                }
                SelectDgCell?.Invoke(_rowIndex + 1, 0);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// Records where editing began; DG_PreviewKeyDown reads it to decide where Enter goes.
    /// </summary>
    public void BeginningEdit(object? sender, DataGridBeginningEditEventArgs e)
    {
        _columnIndex = e.Column.DisplayIndex;
        _rowIndex = e.Row.GetIndex();
        _isCellEditing = true;
    }

    public void CellEditEnding(object? sender, DataGridCellEditEndingEventArgs e)
    {
        _isCellEditing = false;
    }

    private void AddRow()
    {
        PurchaseCollection.Add(new PurchaseItemBind { RowId = Guid.NewGuid(), TaxRate = 10 });
    }

    private void AddInitialRows()
    {
        // The grid starts with 200 blank rows, as the sale grid does.
        for (var i = 0; i < 200; i++)
        {
            AddRow();
        }
    }

    private void DeleteRow(PurchaseItemBind? item)
    {
        if (item is not null)
        {
            PurchaseCollection.Remove(item);
        }
    }

    /// <summary>
    /// The purchase totals are the sums of the populated lines' totals and of the VAT they include,
    /// so they match the lines that are posted.
    /// </summary>
    private void SumPurchase()
    {
        TotalPurchase = PurchaseCollection.Where(x => x.IsPopulate).Sum(x => x.SubTotal);
        TotalTax = PurchaseCollection.Where(x => x.IsPopulate).Sum(x => x.TaxIvaValue);
    }

    private void PurchaseCollection_ItemChanged(object? sender, PropertyChangedEventArgs e)
    {
        if (e.PropertyName == nameof(PurchaseItemBind.SubTotal) || e.PropertyName == nameof(PurchaseItemBind.TaxIvaValue))
        {
            SumPurchase();
        }
    }

    private void PurchaseCollection_CollectionChanged(object? sender, NotifyCollectionChangedEventArgs e)
    {
        if (e.Action == NotifyCollectionChangedAction.Remove)
        {
            SumPurchase();
        }
    }

    /// <summary>
    /// Finishing needs at least one line, a supplier, an invoice number and an operation type. The
    /// finish screen gets the total and the operation type, which tells it whether the purchase is
    /// on credit, and answers through OnFinishCallBack.
    /// </summary>
    private void Finish()
    {
        if (!PurchaseCollection.Any(x => x.IsPopulate)) return;
        if (ProviderBind.Id == 0)
        {
            _statusNotifyService.ShowWarning(Lang.ProviderIsInvalid);
            return;
        }
        if (string.IsNullOrEmpty(InvoiceNumber) || InvoiceNumber.ExtractLongFromString() == 0)
        {
            _statusNotifyService.ShowWarning(Lang.InvoiceNumberIsNotValid);
            return;
        }
        if (OperationTypeSelectedId == 0)
        {
            _statusNotifyService.ShowWarning(Lang.OperationTypeIsInvalid);
            return;
        }

        var payOffCalculator = new PayOffCalculator
        {
            LoanAmount = TotalPurchase,
            AmountDelivery = 0,
            BalanceOwed = TotalPurchase,
            FeesCount = 1,
            TermType = _variableService.PosSetting.TermTypeDefault.ToInteger(),
            StartDate = DateTime.Now,
            OperationTypeId = OperationTypeSelectedId,
        };
        _navigationService
            .HavingParameter(x => x.SetViewGoBack(typeof(PurchaseView)).SetPassObject(payOffCalculator).SetCallBack(OnFinishCallBack))
            .Navigate<PurchaseFinishView>();
    }

    /// <summary>
    /// The finish screen answers null for a cash purchase and a PayOffCalculatorResult with the
    /// schedule for a credit one. The screen is cleared only after a successful post.
    /// </summary>
    private async void OnFinishCallBack(object? result)
    {
        var purchaseDto = CreatePurchaseDto(result as PayOffCalculatorResult);
        if (await SavePurchase(purchaseDto))
        {
            ClearPurchase();
            _statusNotifyService.ShowSuccess(Lang.ProcessCompletedSuccessfully);
        }
    }

    /// <summary>
    /// Builds the purchase posted to purchases from the populated lines. The line's TaxValue is the
    /// VAT per unit, as the purchase report reads it.
    /// </summary>
    private PurchaseDto CreatePurchaseDto(PayOffCalculatorResult? payOff)
    {
        var money = _variableService.MoneyRTO;
        return new PurchaseDto
        {
            TenantId = _variableService.CompanyRTO.Id,
            PurchaseDate = DateTime.UtcNow,
            InvoiceNum = InvoiceNumber.ExtractLongFromString(),
            OperationTypeId = OperationTypeSelectedId,
            ProviderId = ProviderBind.Id,
            MoneyId = money.Id,
            Exchange = money.Exchange,
            UserId = _variableService.UserRTO.Id,
            ShopId = _variableService.ShopRTO.Id,
            BoxId = _variableService.BoxRTO.Id,
            Status = true,
            Total = TotalPurchase,
            TotalTax = TotalTax,
            PurchaseDetailsDtos = PurchaseCollection.Where(x => x.IsPopulate).Select(x => new PurchaseDetailDto
            {
                ProductId = x.ProductId,
                Quantity = x.Quantity,
                Price = x.CostPrice,
                TaxRate = x.TaxRate,
                TaxValue = x.CostPrice * x.TaxRate / (100 + x.TaxRate),
            }).ToList(),
            PurchaseFeesDtos = payOff?.PaymentSchedules.Select(x => new PurchaseFeesDto
            {
                ProviderId = ProviderBind.Id,
                MoneyId = money.Id,
                Exchange = money.Exchange,
                NumberFees = x.Fee,
                Expirate = x.Expire,
                Feesvalue = x.Amount,
                Status = true,
            }).ToList() ?? [],
        };
    }

    /// <summary>
    /// Posts the purchase. Returns false when offline or on any error, after telling the user.
    /// </summary>
    private async Task<bool> SavePurchase(PurchaseDto purchaseDto)
    {
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return false;
        }

        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;
            var path = $"{_prefix}{_version}/{_purchases}";
            var response = await _apiService.PostAsync(path, purchaseDto, _variableService.Token, _cancelTokenSource.Token);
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
    /// Clears the supplier, the invoice number and the lines, and starts again with blank rows.
    /// The operation type is kept for the next purchase.
    /// </summary>
    private void ClearPurchase()
    {
        ProviderBind = new ProviderBind();
        InvoiceNumber = string.Empty;
        PurchaseCollection.Clear();
        AddInitialRows();
        SumPurchase();
        SelectDgFreeCell?.Invoke();
    }

    #endregion

    #region Overrides

    /// <summary>
    /// On every arrival or return the title is restored, the keys are routed here and the free
    /// code cell gets the focus.
    /// </summary>
    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
        _keysService.SetViewType<PurchaseViewModel>();
        SelectDgFreeCell?.Invoke();
    }

    #endregion
}
