/*
 * View model for a quick product-creation modal: the user types a code, name and price, can pull
 * an existing product by code to prefill them, then saves a new product to the API. On save, if no
 * product is loaded it fetches a default template product by the shop rule's ProductQuickId,
 * overwrites its code and names with the typed values, converts it to a DTO with Id zeroed and one
 * stock, cost and sale price entry, and posts it. Saving or cancelling sends a VMSendMessage on
 * the navigation parameter's token and closes the modal. OnNavigateToAsync sets NavParameter and
 * resets the form, and Esc and F5 map to cancel and save.
 */
using Freedom.Core.Selector;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Commands;
using Freedom.UICore.Enums;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.SendingMessages;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using CommunityToolkit.Mvvm.Messaging;
using System.Windows.Input;
using CommunityToolkit.Mvvm.Input;
using AutoMapper;

namespace Freedom.UICore.ViewModels.FilesViews;

public class ProductQuickViewModel : BaseViewModel
{
    private string _productCode;
    private string _productName;    
    private string _productPrice;
    private ProductBind _product;   
    private readonly string _producturl = "products";
    private readonly string _rpturl = "rpt";
    private readonly string _codeurl = "code";

    public ProductQuickViewModel()
    {
        // OnNavigateToAsync marks this view type as current through SetViewType before key presses
        // are meant for it.
        _keysService.Subscribe<ProductQuickViewModel>(KeysService_PressKey);   
        SaveCommand = new RelayCommand(Save);
        CancelCommand = new RelayCommand(Cancel);  
        CopyProductCommand = new RelayCommand(CopyProduct);        
        Product = new();
    }

    public ICommand SaveCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }  
    public ICommand CopyProductCommand { get; private set; }
    
    public ProductBind Product { get => _product; set => SetProperty(ref _product, value); }
    public string ProductCode { get => _productCode; set => SetProperty(ref _productCode, value); }
    public string ProductName { get => _productName; set => SetProperty(ref _productName, value); }   
    public string ProductPrice { get => _productPrice; set => SetProperty(ref _productPrice, value); }
       
    private void Cancel()
    {
        // A null payload tells the receiver on NavParameter.SendMessageToken that no product was
        // created.
        WeakReferenceMessenger.Default.Send(new VMSendMessage<ProductItem?>(null), NavParameter.SendMessageToken);
        CloseModalCommand.Execute(null);       
    }

    private async void Save()
    {
        try
        {            
            // Blocks re-entry, for example F5 pressed again while an earlier save is still
            // awaiting the API.
            if (IsBusy) return;
            if (!_networkService.CheckIfInternet())
            {
                _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            }
            else if(string.IsNullOrEmpty(ProductCode) || string.IsNullOrEmpty(ProductName) || string.IsNullOrEmpty(ProductPrice))
            {
                _messageService.ShowExclamation($"{Lang.ProductIsInvalid}");
            }
            else
            {
                IsBusy =true;
                // One 15000 ms timeout covers both the default-product fetch and the insert.
                _cancelTokenSource = new CancellationTokenSource(15000);
                // Id 0 means CopyProduct loaded nothing, so the shop's default quick product
                // supplies tenant, money, price level and stock location fields.
                if(Product.Id == 0)
                {
                    Product = await GetProductDefault(_cancelTokenSource);
                }
                // The typed code fills code, provider code and barcode alike, and the typed name
                // fills both Name and GenericName.
                Product.Code = ProductCode;
                Product.CodeProvider = ProductCode;
                Product.Barcode = ProductCode;
                Product.Name = ProductName;
                Product.GenericName = ProductName;
                Product.SalePrice = ProductPrice.ToDecimal();
                ProductDto productDto = ExpressionProduct.ToProductDto.Invoke(Product);
                // Id is zeroed so the post creates a new product even when a copied existing
                // product was the source.
                productDto.Id = 0;
                productDto.Stocks = GetStock(Product);
                productDto.CostPrices = GetCostPrices(Product);
                productDto.SalePrices = GetSalePrices(Product);
                // On a false result IsBusy is cleared and the modal stays open with the typed
                // values, so the user can retry.
                if (!await InsertProductAsync(productDto, _cancelTokenSource)) { IsBusy = false; return; }
                IsBusy = false;

                // The saved ProductBind is mapped to ProductItem and sent as a one-item
                // collection.
                ProductItem productItem = _mapper.Map<ProductItem>(Product);                
                WeakReferenceMessenger.Default.Send(new VMSendMessage<ProductItem>(new(){productItem}), NavParameter.SendMessageToken);
                CloseModalCommand.Execute(null); 
            }
        }
        catch (System.Exception ex)
        {
            // Any exception, including the wrapped error thrown by GetProductDefault, clears busy
            // and shows its message.
            IsBusy = false;
            _messageService.ShowError(ex.Message, Lang.Error);
        }
    }

    private async Task<bool> InsertProductAsync(ProductDto productDto, CancellationTokenSource cancellationTokenSource)
    {
        string path = $"{_prefix}{_version}/{_producturl}";
        return await _apiService.PostAsync(path, productDto, _variableService.Token, cancellationTokenSource.Token);
    }

    /// <summary>
    /// Replaces Product with a new instance, dropping any product that CopyProduct loaded, and
    /// empties the three input fields.
    /// </summary>
    private void ResetProduct()
    {
        IsBusy = false;
        Product = new();
        ProductCode = "";
        ProductName = "";
        ProductPrice = "";
    }

    private async Task<ProductBind> GetProductDefault(CancellationTokenSource cancellationTokenSource)
    {
        try
        {
            int productId = _variableService.ShopRuleRTO.ProductQuickId;
            // For example, ProductQuickId 12 gives {prefix}{version}/products/rpt/12.
            string path = $"{_prefix}{_version}/{_producturl}/{_rpturl}/{productId}";
            ProductRPT? ent = await _apiService.GetEntityAsync<ProductRPT>(path, _variableService.Token, cancellationTokenSource.Token);
            ProductBind productBind = _mapper.Map<ProductBind>(ent);
            return productBind;
        }
        catch (Exception ex)
        {
            // The original failure becomes the inner exception, and Save displays only this outer
            // message.
            throw new Exception("Error on Get Product Default ", ex);
        }     
    }

    private async void CopyProduct()
    {
        // An empty code does nothing. Otherwise the code is trimmed, upper-cased and URL-encoded,
        // so " ab1 " is looked up at .../products/rpt/code/AB1.
        if (string.IsNullOrEmpty(ProductCode)) return;
        try
        {
            IsBusy = true;
            string code = StringHelper.ToUrlEncodeClient(ProductCode.Trim().ToUpper());
            string path = $"{_prefix}{_version}/{_producturl}/{_rpturl}/{_codeurl}/{code}";
            _cancelTokenSource = new CancellationTokenSource();
            // The timeout here comes from the resources service, not the fixed 15 seconds that
            // Save uses.
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            ProductRPT? ent = await _apiService
                .GetEntityAsync<ProductRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            // The loaded product keeps its Id, so a later Save skips the default fetch and copies
            // this product's settings into a new one.
            Product = _mapper.Map<ProductBind>(ent);
            ProductCode = Product.Code;
            ProductName = Product.Name;
            // N2 shows two decimals with group separators in the current culture, e.g. 1234.5
            // becomes "1,234.50" under en-US.
            ProductPrice = Product.SalePrice.ToString("N2");
            IsBusy = false;
        }
        catch (Exception ex)
        {
            // The typed code is kept, name and price are cleared, and Product stays as it was
            // before the lookup.
            ProductName = "";
            ProductPrice = "";
            IsBusy = false;
            _messageService.ShowError(ex.Message, Lang.Error);
        }
    }

    /// <summary>
    /// One sale price at the product's price level, installment and quantity, with ProductId 0
    /// because the product does not exist yet.
    /// </summary>
    private ICollection<SalePriceDto> GetSalePrices(ProductBind p)
    {
        SalePriceDto salePriceDto = new()
        {
            TenantId = p.TenantId,
            Installment = p.Installment,
            Level = p.PriceLevel,
            MoneyId = p.MoneyId,
            ProductId = 0,
            QuantityPrice = p.QuantityPrice,
            ValuePrice = p.SalePrice,
        };
        return new List<SalePriceDto> { _mapper.Map<SalePriceDto>(salePriceDto) };
    }

    /// <summary>
    /// One cost entry with zero cost in the product's currency.
    /// </summary>
    private ICollection<CostPriceDto> GetCostPrices(ProductBind p)
    {
        CostPriceDto costPriceDto = new()
        {
            TenantId = p.TenantId,
            CostValue = 0,
            Id = 0,
            MoneyId = p.MoneyId,
            ProductId = 0
        };
        return new List<CostPriceDto> { costPriceDto };
    }

    /// <summary>
    /// One stock row at the product's shop, sector and shelf position, with quantity 0 and lot "0".
    /// </summary>
    private ICollection<StockDto> GetStock(ProductBind p)
    {
        StockDto stockDto = new()
        {
            Column = p.Column,
            TenantId = p.TenantId,
            Expiration = p.Expiration,
            Id = 0,
            Line = p.Line,
            Lote = "0",
            Manufactory = p.Manufactory,
            ProductId = 0,
            SectorId = p.SectorId,
            Shelving = p.Shelving,
            ShopId = p.ShopId,
            Side = p.Side,
            StockQuantity = 0,
        };
        return new List<StockDto> { stockDto };
    }
    /// <summary>
    /// Esc cancels and F5 saves, and other keys are ignored.
    /// </summary>
    private void KeysService_PressKey(Keys keys)
    {
        switch (keys)
        {
            case Keys.Esc:
                Cancel();
                break;
            case Keys.F5:
                Save();
                break;
        }
    }

   
    /// <summary>
    /// NavParameter is replaced only when a NavigationParameter arrives, otherwise the earlier one
    /// stays. The code textbox then gets focus and the form is reset.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        if (parameter is NavigationParameter np)
        {
            NavParameter = np;
        }
        _keysService.SetViewType<ProductQuickViewModel>();   
        _focusService.SetTextboxFocus("txtproductCode");
        ResetProduct();
    }

}
