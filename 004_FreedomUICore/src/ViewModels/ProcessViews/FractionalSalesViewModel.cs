/*
 * Runs a modal dialog for selling part of a product's unit. On navigation it reads a SaleItemBind
 * from the navigation parameter, loads that product from the API, and fills the attribute list,
 * the sale prices, the stock figures and the default price. Picking a price by click or Enter
 * copies it into Price and moves focus to the quantity box. Each change to Price or Quantity
 * recomputes SubTotal. Confirm validates the input, writes quantity and price back into the item,
 * sends it through WeakReferenceMessenger on the navigation token and closes; Cancel or Esc sends
 * a null payload instead.
 */
using System.Windows.Media;

namespace Freedom.UICore.ViewModels.ProcessViews;

public class FractionalSalesViewModel : BaseViewModel
{
    #region Constructor

    public FractionalSalesViewModel()
    {
        // Routes key presses for this view type to KeysService_PressKey; only Esc is acted on, and
        // it runs the cancel path.
        _keysService.Subscribe<FractionalSalesViewModel>(KeysService_PressKey);
        ConfirmCommand = new RelayCommand(Confirm);
        CancelCommand = new RelayCommand(Cancel);
        SelectItemCommand = new RelayCommand<SalePriceBind>(SelectPriceItem);
        ListviewKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(ListviewKeyEventArgs);
        QuantityInputKeyEventArgsCommand = new RelayCommand<KeyEventArgs>(QuantityInputKeyEventArgs);
        SalePrices = [];
        SelectedPriceItem = new SalePriceBind();
    }

    #endregion

    #region Private Readonly Variables

    /// <summary>
    /// Path segments joined in GetProductById into the request URL.
    /// </summary>
    private readonly string _products = "products";
    private readonly string _uploadimage = "uploadImage";
    private readonly string _rto = "rto";
    private readonly string _rpt = "rpt";

    #endregion

    #region Commands

    public ICommand ConfirmCommand { get; set; }

    public ICommand CancelCommand { get; set; }

    public ICommand SelectItemCommand { get; private set; }

    public ICommand ListviewKeyEventArgsCommand { get; private set; }

    public ICommand QuantityInputKeyEventArgsCommand { get; private set; }

    #endregion

    #region Public Properties

    public ObservableCollection<AttributeInfo> ProductAttibutes
    {
        get => _productAttibutes;
        set => SetProperty(ref _productAttibutes, value);
    }

    public SalePriceBind SelectedPriceItem
    {
        get => _selectedPriceItem;
        set => SetProperty(ref _selectedPriceItem, value);
    }

    public ObservableCollection<SalePriceBind> SalePrices
    {
        get => _salePrices;
        set => SetProperty(ref _salePrices, value);
    }

    public ImageSource ImagePrimary
    {
        get => _imagePrimary;
        set => SetProperty(ref _imagePrimary, value);
    }

    public decimal Stock
    {
        get => _stock;
        set => SetProperty(ref _stock, value);
    }

    public string MeasureUnit
    {
        get => _measureUnit;
        set => SetProperty(ref _measureUnit, value);
    }

    public decimal FractionalUnit
    {
        get => _fractionalUnit;
        set => SetProperty(ref _fractionalUnit, value);
    }

    public decimal? SubTotal
    {
        get => _subTotal;
        set => SetProperty(ref _subTotal, value);
    }

    public string Price
    {
        get => _price;
        // CalculateSubTotal runs after every assignment, even when SetProperty sees no change.
        set
        {
            SetProperty(ref _price, value);
            CalculateSubTotal();
        }
    }

    public string Quantity
    {
        get => _quantity;
        set
        {
            SetProperty(ref _quantity, value);
            CalculateSubTotal();
        }
    }

    #endregion

    #region Commands

    private void KeysService_PressKey(Keys keys)
    {
        switch (keys)
        {
            case Keys.Esc:
                CancelCommand.Execute(null);
                break;
        
        }
    }

    /// <summary>
    /// A null payload on the same token lets the listener tell a cancel apart from a confirmed
    /// item.
    /// </summary>
    private void Cancel()
    {
        WeakReferenceMessenger.Default.Send(new VMSendMessage<SaleItemBind>(null), NavParameter.SendMessageToken);
        CloseModalCommand.Execute(null);
    }

    private void Confirm()
    {
        // A quantity that converts to zero makes Confirm return silently, with no message.
        if (Quantity.ToDecimal() == Decimal.Zero) return;

        // Rejecting values below one also keeps the division below from ever dividing by zero.
        if (FractionalUnit < Decimal.One)
        {
            _messageService.ShowExclamation(Lang.FractionalQuantityIsInvalid);
            return;
        }
    
        // The lowest listed price is the floor. Both sides are rounded to two decimals, so a typed
        // 9.994 against a floor of 9.99 passes.
        var minSalePrice = SalePrices.Min(p => p.ValuePrice);

        if (Math.Round(Price.ToDecimal(), 2) < Math.Round(minSalePrice, 2))
        {
            _messageService.ShowExclamation(Lang.SalePriceIsInvalid);
            return;
        }

        if (NavParameter.ObjectModel is SaleItemBind saleItem)
        {
            // Quantity is typed in fractional units and stored in whole units. For example, with
            // FractionalUnit 12 and quantity 3, qtt is 0.25. The price stays per whole unit.
            decimal qtt = Quantity.ToDecimal() / FractionalUnit;
            
            saleItem.Quantity = qtt;
            saleItem.SalePrice = Price.ToDecimal();

            WeakReferenceMessenger.Default.Send(new VMSendMessage<SaleItemBind>([saleItem]), NavParameter.SendMessageToken);
            CloseModalCommand.Execute(null);
        }
    }

    private void SelectPriceItem(SalePriceBind salePrice)
    {
        if (salePrice is null) return;
        // Assigning Price through its setter also refreshes SubTotal. The N2 format depends on the
        // current culture.
        Price = salePrice.ValuePrice.ToString("N2");
        _focusService.SetTextboxFocus("txtQuantity");
    }

    private void QuantityInputKeyEventArgs(KeyEventArgs args)
    {
        if (args.Key == Key.Enter)
        {
            Confirm();
        }
    }

    private void ListviewKeyEventArgs(KeyEventArgs args)
    {
        if (args.Key == Key.Enter)
        {
            if (SelectedPriceItem is not null)
            {
                Price = SelectedPriceItem.ValuePrice.ToString("N2");
            }
            _focusService.SetTextboxFocus("txtQuantity");
        }
    }

    /// <summary>
    /// The token source is replaced and its timeout started before the id check, so an id of 0
    /// still resets it but skips the request.
    /// </summary>
    private async Task GetProductById(int id)
    {
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        if (id == 0) return;

        try
        {
            IsBusy = true;
            // For id 42 the path ends in "/products/rpt/42", after the prefix and version.
            string path = _prefix + _version + '/' + _products + '/' + _rpt + '/' + id;
            var ent = await _apiService.GetEntityAsync<ProductRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            // IsBusy is cleared before mapping. Any exception from the mapping or populate steps
            // still reaches the catch, which shows the message.
            IsBusy = false;
            var product = _mapper.Map<ProductBind>(ent);
            PopulateProduct(product);
            LoadSalePrices(product.Prices);
            LoadInfos(product);
            EnableControl = false;
            // Focus goes to the price list so the user can pick a price with the arrow keys and
            // Enter.
            _focusService.SetListViewFocus("_lstPrices", 300);
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
    }

    #endregion

    #region Methods

    private void LoadSalePrices(IEnumerable<SalePriceRTO> prices)
    {
        // Clearing and refilling the existing collection keeps the same instance that the view is
        // bound to.
        SalePrices.Clear();
        SalePrices.AddRange(_mapper.Map<ObservableCollection<SalePriceBind>>(prices));
    }

    private void PopulateProduct(ProductBind ent)
    {
        if (ent is null) return;

        ProductAttibutes = new()
        {
            new AttributeInfo(Lang.ProductCode, ent.Code),
            new AttributeInfo(Lang.ProviderCode, ent.CodeProvider),
            new AttributeInfo(Lang.Barcode, ent.Barcode),
            new AttributeInfo(Lang.Description, ent.Name),
            new AttributeInfo(Lang.GenericName, ent.GenericName),
            new AttributeInfo(Lang.Group, ent.GroupName),
            new AttributeInfo(Lang.SubGroup, ent.SubGroupName),
            new AttributeInfo(Lang.Brand, ent.BrandName),
            new AttributeInfo(Lang.Package, ent.PackageName),
            new AttributeInfo(Lang.SourceProduct, ent.SourceName),
            new AttributeInfo(Lang.Measure, ent.MeasureName),
            new AttributeInfo(Lang.Priority, ent.PriorityName),
            new AttributeInfo(Lang.Weight, ent.Weight.ToString("N2")),
            new AttributeInfo(Lang.MinimumStock, ent.StockMin.ToString("N2")),
            new AttributeInfo(Lang.MaximumStock, ent.StockMax.ToString("N2")),
            new AttributeInfo(Lang.TaxRate, ent.TaxRate.ToString("N2")),
            new AttributeInfo(Lang.DiscountMaxRate, ent.MaxDiscount.ToString("N2")),
            new AttributeInfo(Lang.CommissionSale, ent.ComissionSale.ToString("N2")),
            new AttributeInfo(Lang.QuantityPerBox, ent.QuantityBox.ToString("N2")),
            new AttributeInfo(Lang.Wholesaler, ent.Wholesaler ? Lang.Yes : Lang.No),
            new AttributeInfo(Lang.PayTax, ent.PayTax ? Lang.Yes : Lang.No),
            new AttributeInfo(Lang.ProductActive, ent.IsActive ? Lang.Yes : Lang.No),
            new AttributeInfo(Lang.ProductChecked, ent.ProCheck ? Lang.Yes : Lang.No),
            new AttributeInfo(Lang.Service, ent.IsService ? Lang.Yes : Lang.No),
            new AttributeInfo(Lang.AlterStock, ent.AlterStock ? Lang.Yes : Lang.No),
            new AttributeInfo(Lang.Money, ent.MoneyId.ToString()),
            new AttributeInfo(Lang.Shop, ent.ShopId.ToString()),
            new AttributeInfo(Lang.SalePrice, ent.SalePrice.ToString("N2")),
            new AttributeInfo(Lang.StockQuantity, ent.StockQuantity.ToString("N2")),
            new AttributeInfo(Lang.Expiration, ent.Expiration.ToDateTimeLocal().ToShortDateString()),
            new AttributeInfo(Lang.Sector, ent.SectorId.ToString()),
            new AttributeInfo(Lang.Shelving, ent.Shelving.ToString()),
            new AttributeInfo(Lang.Side, ent.Side.ToString()),
            new AttributeInfo(Lang.Column, ent.Column.ToString()),
            new AttributeInfo(Lang.Line, ent.Line.ToString())

        };
        // An empty URL leaves no image. A URL that Uri cannot parse throws, and the catch in
        // GetProductById reports it.
        ImagePrimary = string.IsNullOrEmpty(ent.UrlPrimaryImage) ? null : new BitmapImage(new Uri(ent.UrlPrimaryImage));
    }

    private void LoadInfos(ProductBind ent)
    {
        Stock = ent.StockQuantity;
        MeasureUnit = ent.MeasureName;
        // FractionalUnit must be set before Price and Quantity, because their setters compute
        // SubTotal with it as the divisor.
        FractionalUnit = (decimal)ent.FractionalUnit;
        SubTotal = 0;
        Price = ent.SalePrice.ToString("N2");
        // Quantity "0" makes the recomputed SubTotal zero, matching the explicit reset above.
        Quantity = "0";
    }

    private void CalculateSubTotal()
    {
        // With no fractional unit yet, SubTotal keeps its previous value instead of dividing by
        // zero.
        if (FractionalUnit == 0) return;

        decimal qtt;

        if (string.IsNullOrEmpty(Quantity) || string.IsNullOrEmpty(Price))
        {
            SubTotal = 0;
            return;
        }

        // Example: quantity "6", FractionalUnit 12 and price "10.00" give 0.5 × 10 = 5.
        qtt = Quantity.ToDecimal() / FractionalUnit;
        
        SubTotal = qtt * Price.ToDecimal();
    }

    #endregion

    #region Fields

    private ObservableCollection<AttributeInfo> _productAttibutes;
    private ImageSource _imagePrimary;
    private ObservableCollection<SalePriceBind> _salePrices;
    private decimal _stock;
    private string _measureUnit;
    private decimal? _subTotal;
    private string _price;
    private string _quantity;
    private SalePriceBind _selectedPriceItem;
    private decimal _fractionalUnit;

    #endregion

    #region BaseViewModel Override

    /// <summary>
    /// Declared async void, so a fault after the first await is not returned to the caller.
    /// SetViewType points key routing at this view model. The product is loaded only when the
    /// parameter carries a SaleItemBind.
    /// </summary>
    public override async void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        _keysService.SetViewType<FractionalSalesViewModel>();

        if (parameter is NavigationParameter param)
        {
            NavParameter = param;

            if (param.ObjectModel is SaleItemBind saleitem)
                await GetProductById(saleitem.ProductId);

        }
    }

    #endregion

}
