/*
 * Drives the product editing screen: it creates, loads, copies, edits and saves one product record
 * at a time through REST calls, and keeps its drug, apply and way-of-administration lists and two
 * images in sync with the view. A record opens in one of three ways: Create builds defaults, Edit
 * goes through a search screen that answers by message, and CopyProduct fetches an existing
 * product by code. While a record is open, EnableControl is false. Save and Cancel work only in
 * that state, and both end in Clear, which sets EnableControl back to true. Lookups follow one
 * pattern: register a message handler under a per-instance token, then navigate to a search view
 * that returns its selection on that token. Money, shop and sector product lists are loaded once
 * when the view model is built.
 */
using AutoMapper;

using CommunityToolkit.Mvvm.Input;
using CommunityToolkit.Mvvm.Messaging;

using FluentValidation;

using Freedom.Core.Selector;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.FilesViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;

using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media.Imaging;

namespace Freedom.UICore.ViewModels.FilesViews;

public class ProductViewModel : BaseViewModel
{
    /// <summary>
    /// Route segments that are joined with the base _prefix and _version to build request paths;
    /// for example, product, rpt and code give "{prefix}{version}/products/rpt/code/{code}".
    /// </summary>
    private readonly string _productController = "/products";
    private readonly string _shopController = "/shops";
    private readonly string _moneyController = "/money";
    private readonly string _code = "/code";
    private readonly string _sectorProductsController = "/sectorproducts";
    private readonly string _rpt = "/rpt";
    /// <summary>
    /// Takes one validator for each part of the product payload that Save checks: the product
    /// itself, stock, sale price and cost price. It also takes services for file dialogs and
    /// clipboard image capture.
    /// </summary>
    public ProductViewModel(IValidator<Utility.Models.InterfaceEntity.IProduct> productValidator,
                            IValidator<Utility.Models.InterfaceEntity.IStock> stockValidator,
                            IValidator<Utility.Models.InterfaceEntity.ISalePrice> salePriceVelidator,
                            IValidator<Utility.Models.InterfaceEntity.ICostPrice> costPricevalidator,
                            IFileDialogService fileDialogService,
                            IImageService imageService,
                            ISWFImageService sWFImageService)
    {
        PageTitle = new(Lang.Product, MaterialDesignIcons.LightbulbOnOutline);
        _productValidator = productValidator;
        _stockValidator = stockValidator;
        _salePriceValidator = salePriceVelidator;
        _costPricevalidator = costPricevalidator;
        _fileDialogService = fileDialogService;
        _sWFImageService = sWFImageService;
        // Each lookup gets its own fresh GUID token, so a reply from one search view reaches only
        // the handler registered for that lookup and not the others on this instance.
        _subGroupToken = Guid.NewGuid().ToString();
        _brandToken = Guid.NewGuid().ToString();
        _packageToken = Guid.NewGuid().ToString();
        _sourceProductToken = Guid.NewGuid().ToString();
        _priorityToken = Guid.NewGuid().ToString();
        _measureToken = Guid.NewGuid().ToString();
        _applyToken = Guid.NewGuid().ToString();
        _drugToken = Guid.NewGuid().ToString();
        _wayAdminToken = Guid.NewGuid().ToString();
        _sendMessageToken = Guid.NewGuid().ToString();
        // Starts in the idle state (true), where Save and Cancel return at once until Create, Edit
        // or CopyProduct opens a record.
        EnableControl = true;
        CreateCommand = new RelayCommand(Create);
        EditCommand = new RelayCommand(Edit);
        CopyProductCommand = new RelayCommand(CopyProduct);
        CancelCommand = new RelayCommand(Cancel);
        SaveCommand = new RelayCommand(Save);
        SearchSubGroupCommand = new RelayCommand(SearchSubGroup);
        SearchBrandCommand = new RelayCommand(SearchBrand);
        SearchPackageCommand = new RelayCommand(SearchPackage);
        SearchSourceCommand = new RelayCommand(SearchSource);
        SearchPriorityCommand = new RelayCommand(SearchPriority);
        SearchMeasureCommand = new RelayCommand(SearchMeasure);
        SearchDrugCommand = new RelayCommand(SearchDrug);
        SearchApplyCommand = new RelayCommand(SearchApply);
        SearchWayAdminCommand = new RelayCommand(SearchWayAdmin);
        DeleteDrugCommand = new RelayCommand<DrugBind>(DeleteDrug);
        DeleteApplyCommand = new RelayCommand<ApplyBind>(DeleteApply);
        DeleteWayAdminCommand = new RelayCommand<WayAdminBind>(DeleteWayAdmin);
        DeleteImageCommand = new RelayCommand<string>(DeleteImage);
        AddImageCommand = new RelayCommand<string>(AddImage);
        PasteImageCommand = new RelayCommand<string>(PasteImage);
        // The collections must exist before the Load calls below, because those methods call Clear
        // and AddRange on them rather than replacing them.
        MoneyCollection = [];
        ShopCollection = [];
        SectorProductCollection = [];
        DrugCollection = [];
        ApplyCollection = [];
        WayAdminCollection = [];
        Product = new ProductBind();
        //Load collections
        LoadMoneyCollection();
        LoadShopCollection();
        LoadSectorProductCollection();
    }

    public ICommand CopyProductCommand { get; private set; }

    public ICommand EditCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }
    public ICommand SearchSubGroupCommand { get; set; }
    public ICommand SearchBrandCommand { get; set; }
    public ICommand SearchPackageCommand { get; set; }
    public ICommand SearchSourceCommand { get; set; }
    public ICommand SearchPriorityCommand { get; set; }
    public ICommand SearchMeasureCommand { get; set; }
    public ICommand SearchApplyCommand { get; set; }
    public ICommand SearchDrugCommand { get; set; }
    public ICommand SearchWayAdminCommand { get; set; }
    public ICommand DeleteDrugCommand { get; set; }
    public ICommand DeleteApplyCommand { get; set; }
    public ICommand DeleteWayAdminCommand { get; set; }
    public ICommand AddImageCommand { get; set; }
    public ICommand DeleteImageCommand { get; set; }
    public ICommand PasteImageCommand { get; set; }

    /// <summary>
    /// Index of the visible tab in the view; Create sets it to 0 to return to the first tab.
    /// </summary>
    public int TabPageIndex
    {
        get => _tabPageIndex;
        set => SetProperty(ref _tabPageIndex, value);
    }
    public ProductBind Product
    {
        get => _product;
        set => SetProperty(ref _product, value);
    }
    public ObservableCollection<SectorProductBind> SectorProductCollection
    {
        get => _sectorProductCollection;
        set => SetProperty(ref _sectorProductCollection, value);
    }
    public ObservableCollection<DrugBind> DrugCollection
    {
        get => _drugCollection;
        set => SetProperty(ref _drugCollection, value);
    }
    public ObservableCollection<ApplyBind> ApplyCollection
    {
        get => _applyCollection;
        set => SetProperty(ref _applyCollection, value);
    }
    public ObservableCollection<WayAdminBind> WayAdminCollection
    {
        get => _wayAdminCollection;
        set => SetProperty(ref _wayAdminCollection, value);
    }
    public ObservableCollection<MoneyBind> MoneyCollection
    {
        get => _moneyCollection;
        set => SetProperty(ref _moneyCollection, value);
    }
    public ObservableCollection<ShopBind> ShopCollection
    {
        get => _shopCollection;
        set => SetProperty(ref _shopCollection, value);
    }
    /// <summary>
    /// Images picked, pasted or removed by the image commands; Clear resets both to null.
    /// </summary>
    public BitmapImage? ImagePrimary
    {
        get => _imagePrimary;
        set => SetProperty(ref _imagePrimary, value);
    }
    public BitmapImage? ImageSecondary
    {
        get => _imageSecondary;
        set => SetProperty(ref _imageSecondary, value);
    }

    public ICommand CreateCommand { get; private set; }
    /// <summary>
    /// Starts a new record with defaults and opens the form for editing (EnableControl false), with
    /// the name box focused.
    /// </summary>
    private void Create()
    {
        Product = InitializeProduct();
        // Save leaves the saved product's code on the clipboard, so a new record created right
        // after it starts from that code; non-text clipboard content gives an empty code.
        var code = Clipboard.GetData(DataFormats.Text) as string;
        Product.Code = !string.IsNullOrEmpty(code) ? code : "";
        Product.TenantId = _variableService.CompanyRTO.Id;
        Product.MoneyId = _variableService.MoneyRTO.Id;
        Product.PriceLevel = 1;
        // Uses local time with a 100-day shelf life, for example the 1st of a month gives an
        // expiration 100 days later. CopyProduct and InitializeStock use UtcNow instead.
        Product.Manufactory = DateTime.Now;
        Product.Expiration = DateTime.Now.AddDays(100);
        EnableControl = false;
        TabPageIndex = 0;
        _focusService.SetTextboxFocus("txtName");
    }
    /// <summary>
    /// Registers the reply handler before navigating, so the product search view can answer with
    /// the chosen product. Only the first returned item is used, and it is loaded by id.
    /// </summary>
    private void Edit()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<ProductMinBind>, string>(WeakReferenceMessenger.Default, this, _sendMessageToken, (r, m) =>
        {
            var ret = m.Value.FirstOrDefault();
            if (ret != null)
            {
                GetProductById(ret.Id);
            }
        });
        // Asks the search view to return here on selection and to skip its money and stock checks,
        // filtered to the current money.
        var productRequest = new ProductRequestCondition()
        {
            GoBackOnSelect = true,
            CheckMoneyBeforeEnter = false,
            CheckStockBeforeEnter = false,
            MoneyId = _variableService.MoneyRTO.Id
        };
        // SetReloadOnNavigate makes ProductView come back refreshed, and the token ties the search
        // result to the handler registered above.
        _navigationService.HavingParameter(x => x.SetMessageToken(_sendMessageToken)
                                                  .SetViewGoBack(typeof(ProductView))
                                                  .SetReloadOnNavigate()
                                                  .SetPassObject(productRequest)).Navigate<ProductSearchView>();
    }
    /// <summary>
    /// Loads the product whose code is in the form, then strips its identity so Save treats it as a
    /// new record (Id 0 means POST). An empty code does nothing.
    /// </summary>
    private async void CopyProduct()
    {
        if (string.IsNullOrEmpty(Product.Code)) return;
        try
        {
            IsBusy = true;
            // The code is trimmed and upper-cased before ToUrlEncodeClient, so " ab12 " becomes
            // "AB12" in the path.
            var code = Product.Code.Trim().ToUpper().ToUrlEncodeClient();
            // For code AB12 this gives "{prefix}{version}/products/rpt/code/AB12".
            var path = $"{_prefix}{_version}{_productController}{_rpt}{_code}/{code}";
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            var ent = await _apiService.GetEntityAsync<ProductRPT>(path, _variableService.Token,_cancelTokenSource.Token)!;
            PopulateProduct(ent);
            //Clear unique id
            Product.Id = 0;
            Product.CostPriceId = 0;
            Product.StockId = 0;
            Product.TenantId = _variableService.CompanyRTO.Id;
            Product.ShopId = _variableService.ShopRTO.Id;
            // Lot, dates, quantity price and price level are reset to fixed defaults so none of
            // the source product's batch or pricing tier is carried over.
            Product.Lote = "0";
            Product.Expiration = DateTime.UtcNow;
            Product.Manufactory = DateTime.UtcNow;
            Product.QuantityPrice = 1;
            Product.PriceLevel = 1;
            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _messageService.ShowError(ex.Message, Lang.Error);
        }
    }
    /// <summary>
    /// Fetches the full product by id and opens it for editing. Id 0 returns before any request,
    /// and errors go to the status bar rather than a dialog.
    /// </summary>
    private async void GetProductById(int id)
    {
        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        // The timeout token is created before this check, so _cancelTokenSource is replaced even
        // when id is 0.
        if (id == 0) return;
        try
        {
            IsBusy = true;
            string path = $"{_prefix}{_version}{_productController}{_rpt}/{id}";
            var ent = await _apiService.GetEntityAsync<ProductRPT>(path,_variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;
            PopulateProduct(ent!);
            EnableControl = false;
            _focusService.SetTextboxFocus("txtName");
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
    }
    /// <summary>
    /// Builds an empty stock entry for the current tenant and shop, with lot "0" and zero location
    /// fields.
    /// </summary>
    private StockBind InitializeStock()
    {
        return new()
        {
            Id = 0,
            Column = 0,
            Line = 0,
            Lote = "0",
            ProductId = 0,
            SectorId = 0,
            Shelving = 0,
            Side = 0,
            TenantId = _variableService.CompanyRTO.Id,
            Expiration = DateTime.UtcNow,
            Manufactory = DateTime.UtcNow,
            ShopId = _variableService.ShopRTO.Id,
        };
    }
    /// <summary>
    /// Builds a level-1 sale price entry in the current money with zero values.
    /// </summary>
    private SalePriceBind InitializeSalePrice()
    {
        return new()
        {
            TenantId = _variableService.CompanyRTO.Id,
            MoneyId = _variableService.MoneyRTO.Id,
            Level = 1,
            ProductId = 0,
            QuantityPrice = 0,
            ValuePrice = 0,
            Installment = 0,
            MoneyName = "",
            MoneySymbol = ""
        };
    }
    /// <summary>
    /// Builds a zero cost entry in the current tenant and money.
    /// </summary>
    private CostPriceBind InitializeCostPrice()
    {
        return new()
        {
            TenantId = _variableService.CompanyRTO.Id,
            MoneyId = _variableService.MoneyRTO.Id,
            CostValue = 0,
            Id = 0,
            ProductId = 0,
        };
    }
    /// <summary>
    /// Default field set for a new product: tax rate 10, active, pays tax, alters stock, every id
    /// 0, and names empty.
    /// </summary>
    private ProductBind InitializeProduct()
    {
        return new()
        {
            TenantId = _variableService.CompanyRTO.Id,
            Feature = "",
            Advantage = "",
            Benefit = "",
            StockMin = 0,
            StockMax = 0,
            TaxRate = 10,
            Weight = 0,
            SalePrice = 0,
            CostPrice = 0,
            MaxDiscount = 0,
            ComissionSale = 0,
            QuantityBox = 0,
            IsActive = true,
            StockQuantity = 0,
            Shelving = 0,
            Side = 0,
            Line = 0,
            Column = 0,
            PayTax = true,
            AlterStock = true,
            MoneyId = _variableService.MoneyRTO.Id,
            ShopId = _variableService.ShopRTO.Id,
            CodeProvider = "",
            Code = "",
            Id = 0,
            Barcode = "",
            BrandId = 0,
            BrandName = "",
            GenericName = "",
            GroupId = 0,
            GroupName = "",
            IsService = false,
            MeasureId = 0,
            MeasureName = "",
            Name = "",
            PackageId = 0,
            PackageName = "",
            PriorityId = 0,
            PriorityName = "",
            ProCheck = false,
            SectorId = 0,
            SectorName = "",
            SourceId = 0,
            SourceName = "",
            SubgroupId = 0,
            SubGroupName = "",
            Wholesaler = false,
        };
    }
    /// <summary>
    /// A null result leaves the form as it was. Otherwise the product and the three list
    /// collections are replaced with newly mapped instances, so the view sees new objects through
    /// the property setters.
    /// </summary>
    private void PopulateProduct(ProductRPT ent)
    {
        if (ent != null)
        {
            Product = _mapper.Map<ProductBind>(ent);
            DrugCollection = _mapper.Map<ObservableCollection<DrugBind>>(ent.Drugs);
            ApplyCollection = _mapper.Map<ObservableCollection<ApplyBind>>(ent.Applies);
            WayAdminCollection = _mapper.Map<ObservableCollection<WayAdminBind>>(ent.WayAdmins);
        }
    }
    /// <summary>
    /// Assembles the full product payload from the form, validates it, then POSTs when Id is 0 and
    /// PUTs otherwise. On success it copies the code to the clipboard and clears the form.
    /// </summary>
    private async void Save()
    {
        // Nothing is open for editing, so there is nothing to save.
        if (EnableControl) return;
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }
        try
        {
            // The list entries are tied to productDto.Id, which is 0 for a new product.
            var productDto = ExpressionProduct.ToProductDto(Product);
            productDto.ProductApplies = ExpressionProduct.ToProductApplies(ApplyCollection.ToList(), productDto.Id);
            productDto.ProductDrugs = ExpressionProduct.ToProductDrugs(DrugCollection.ToList(), productDto.Id);
            productDto.ProductWayAdmins = ExpressionProduct.ToProductWayAdmin(WayAdminCollection.ToList(), productDto.Id);
            // Stock, cost and sale price are each sent as a one-element list built from the flat
            // fields on the form.
            productDto.Stocks = GetStock(Product);
            productDto.CostPrices = GetCostPrices(Product);
            productDto.SalePrices = GetSalePrices(Product);
            // Only the first collected message is shown, so product-level errors take priority
            // over stock, then cost price, then sale price.
            var rets = ValidateProduct(productDto);
            if (rets != null && rets.Count > 0)
            {
                _statusNotifyService.ShowError(rets.FirstOrDefault()!);
                return;
            }
            _cancelTokenSource = new CancellationTokenSource();
            _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
            IsBusy = true;
            var path = _prefix + _version + _productController;
            // A failed POST or PUT clears IsBusy and returns without clearing the form, so the
            // user's input stays in place.
            if (Product.Id == 0)
            {
                var success = await _apiService.PostAsync(path, productDto, _variableService.Token, _cancelTokenSource.Token);
                if (!success)
                {
                    IsBusy = false;
                    return;
                }
            }
            else
            {
                var success = await _apiService.PutAsync(path, productDto, _variableService.Token, _cancelTokenSource.Token);
                if (!success)
                {
                    IsBusy = false;
                    return;
                }
            }
            IsBusy = false;
            // Putting the code on the clipboard lets a following Create reuse it.
            Clipboard.SetText(Product.Code);
            Clear();
            _statusNotifyService.ShowSuccess(Lang.RecordsProcessedSuccessfully);
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            // Runs on every exit from the try block, including the validation and failed-request
            // returns.
            _cancelTokenSource.Dispose();
        }
    }
    /// <summary>
    /// Runs the product validator, then every stock, cost price and sale price entry, in that
    /// order. From each failing run it keeps only the first error message. An empty list means all
    /// passed, and with the single-entry lists Save builds, it holds at most four messages.
    /// </summary>
    private List<string> ValidateProduct(ProductDto product)
    {
        var rets = new List<string>();
        var ret = _productValidator.Validate(product);
        if (!ret.IsValid)
        {
            var rt = ret.Errors.FirstOrDefault();
            rets.Add(rt!.ErrorMessage);
        }
        //Check Stock
        foreach (var item in product.Stocks)
        {
            ret = _stockValidator.Validate(item);
            if (!ret.IsValid)
            {
                var rt = ret.Errors.FirstOrDefault();
                rets.Add(rt!.ErrorMessage);
            }
        }
        //Check Cost Price
        foreach (var item in product.CostPrices)
        {
            ret = _costPricevalidator.Validate(item);
            if (!ret.IsValid)
            {
                var rt = ret.Errors.FirstOrDefault();
                rets.Add(rt!.ErrorMessage);
            }
        }
        //Check Sale Price
        foreach (var item in product.SalePrices)
        {
            ret = _salePriceValidator.Validate(item);
            if (!ret.IsValid)
            {
                var rt = ret.Errors.FirstOrDefault();
                rets.Add(rt!.ErrorMessage);
            }
        }
        return rets;
    }
    /// <summary>
    /// Builds the one sale price entry from the form's price level, quantity, installment and sale
    /// value; no price id is set on it.
    /// </summary>
    private ICollection<SalePriceDto> GetSalePrices(ProductBind p)
    {
        var ent = new SalePriceDto
        {
            TenantId = p.TenantId,
            Installment = p.Installment,
            Level = p.PriceLevel,
            MoneyId = p.MoneyId,
            ProductId = p.Id,
            QuantityPrice = p.QuantityPrice,
            ValuePrice = p.SalePrice
        };
        return new List<SalePriceDto>() { _mapper.Map<SalePriceDto>(ent) };
    }
    /// <summary>
    /// Builds the one cost entry from the form. CostPriceId is kept so a PUT updates the existing
    /// cost row; CopyProduct sets it to 0 to force a new one.
    /// </summary>
    private ICollection<CostPriceDto> GetCostPrices(ProductBind p)
    {
        var ent = new CostPriceDto
        {
            TenantId = p.TenantId,
            CostValue = p.CostPrice,
            Id = p.CostPriceId,
            MoneyId = p.MoneyId,
            ProductId = p.Id
        };
        return new List<CostPriceDto>() { ent };
    }
    /// <summary>
    /// Builds the one stock entry from the form's location, dates and quantity. StockId is carried
    /// the same way as CostPriceId, and the lot is always "0" whatever the form holds.
    /// </summary>
    private ICollection<StockDto> GetStock(ProductBind p)
    {
        var ent = new StockDto
        {
            Column = p.Column,
            TenantId = p.TenantId,
            Expiration = p.Expiration,
            Id = p.StockId,
            Line = p.Line,
            Lote = "0",
            Manufactory = p.Manufactory,
            ProductId = p.Id,
            SectorId = p.SectorId,
            Shelving = p.Shelving,
            ShopId = p.ShopId,
            Side = p.Side,
            StockQuantity = p.StockQuantity
        };
        return new List<StockDto>() { ent };
    }
    /// <summary>
    /// Returns the screen to its idle state. It resets the same Product instance through
    /// ResetEntity rather than replacing it, and empties the lists and images.
    /// </summary>
    private void Clear()
    {
        Product.ResetEntity();
        EnableControl = true;
        DrugCollection.Clear();
        ApplyCollection.Clear();
        WayAdminCollection.Clear();
        ImageSecondary = null;
        ImagePrimary = null;
    }
    /// <summary>
    /// Asks for confirmation only when a record is open; any answer but OK keeps the edits.
    /// </summary>
    private void Cancel()
    {
        if (EnableControl) return;
        var ret = _messageService.ShowConfirmation(Lang.IntendsToCancel, Lang.Cancel);
        if (ret == MessageBoxResult.OK)
        {
            Clear();
        }
    }
    /// <summary>
    /// Single-select lookup: the handler takes only the first returned measure and copies its id
    /// and name into the product.
    /// </summary>
    private void SearchMeasure()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<MeasureBind>, string>(WeakReferenceMessenger.Default, this, _measureToken, (r, m) =>
        {
            var ret = m.Value.FirstOrDefault();
            if (ret != null)
            {
                Product.MeasureId = ret.Id;
                Product.MeasureName = ret.Name;
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_measureToken)
                                                  .SetViewGoBack(typeof(ProductView))).Navigate<MeasureSearchView>();
    }
    private void SearchPriority()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PriorityBind>, string>(WeakReferenceMessenger.Default, this, _priorityToken, (r, m) =>
        {
            var ret = m.Value.FirstOrDefault();
            if (ret != null)
            {
                Product.PriorityId = ret.Id;
                Product.PriorityName = ret.Name;
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_priorityToken)
                                                  .SetViewGoBack(typeof(ProductView))).Navigate<PrioritySearchView>();
    }
    private void SearchSource()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<SourceProductBind>, string>(WeakReferenceMessenger.Default, this, _sourceProductToken, (r, m) =>
        {
            var ret = m.Value.FirstOrDefault();
            if (ret != null)
            {
                Product.SourceId = ret.Id;
                Product.SourceName = ret.Name;
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_sourceProductToken)
                                                  .SetViewGoBack(typeof(ProductView))).Navigate<SourceProductSearchView>();
    }
    private void SearchPackage()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<PackageBind>, string>(WeakReferenceMessenger.Default, this, _packageToken, (r, m) =>
        {
            var ret = m.Value.FirstOrDefault();
            if (ret != null)
            {
                Product.PackageId = ret.Id;
                Product.PackageName = ret.Name;
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_packageToken)
                                                  .SetViewGoBack(typeof(ProductView))).Navigate<PackageSearchView>();
    }
    private void SearchBrand()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<BrandBind>, string>(WeakReferenceMessenger.Default, this, _brandToken, (r, m) =>
        {
            var ret = m.Value.FirstOrDefault();
            if (ret != null)
            {
                Product.BrandId = ret.Id;
                Product.BrandName = ret.Name;
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_brandToken)
                                                  .SetViewGoBack(typeof(ProductView))).Navigate<BrandSearchView>();
    }
    /// <summary>
    /// Picking a subgroup also sets its parent group, so the product's group and subgroup stay
    /// consistent.
    /// </summary>
    private void SearchSubGroup()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<SubGroupBind>, string>(WeakReferenceMessenger.Default, this, _subGroupToken, (r, m) =>
        {
            var ret = m.Value.FirstOrDefault();
            if (ret != null)
            {
                Product.GroupId = ret.GroupId;
                Product.GroupName = ret.GroupName;
                Product.SubgroupId = ret.Id;
                Product.SubGroupName = ret.Name;
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_subGroupToken)
                                                  .SetViewGoBack(typeof(ProductView))).Navigate<SubGroupSearchView>();
    }
    /// <summary>
    /// Multi-select lookup (no item limit): the reply replaces the whole way-of-administration list
    /// rather than adding to it. The apply and drug lookups below work the same way.
    /// </summary>
    private void SearchWayAdmin()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<WayAdminBind>, string>(WeakReferenceMessenger.Default, this, _wayAdminToken, (r, m) =>
        {
            var ret = m.Value;
            if (ret != null)
            {
                // Clear before AddRange so items already shown are not duplicated when the search
                // returns them again.
                WayAdminCollection.Clear();
                WayAdminCollection.AddRange(ret);
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_wayAdminToken)
                                                  .SetMaxItemSelect(int.MaxValue).SetViewGoBack(typeof(ProductView))).Navigate<WayAdminSearchView>();
    }
    private void SearchApply()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<ApplyBind>, string>(WeakReferenceMessenger.Default, this, _applyToken, (r, m) =>
        {
            var ret = m.Value;
            if (ret != null)
            {
                ApplyCollection.Clear();
                ApplyCollection.AddRange(ret);
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_applyToken)
                                                  .SetMaxItemSelect(int.MaxValue).SetViewGoBack(typeof(ProductView))).Navigate<ApplySearchView>();
    }
    private void SearchDrug()
    {
        WeakMessengerPlus.RegisterPlus<VMSendMessage<DrugBind>, string>(WeakReferenceMessenger.Default, this, _drugToken, (r, m) =>
        {
            var ret = m.Value;
            if (ret != null)
            {
                DrugCollection.Clear();
                DrugCollection.AddRange(ret);
            }
        });
        //Request
        _navigationService.HavingParameter(x => x.SetMessageToken(_drugToken)
                                                  .SetViewGoBack(typeof(ProductView)).SetMaxItemSelect(int.MaxValue)).Navigate<DrugSearchView>();
    }
    /// <summary>
    /// Fills MoneyCollection using the paging values OffSetStatus and LimitItem. It uses its own
    /// local token source, so it does not touch _cancelTokenSource, which the edit actions share.
    /// </summary>
    private async void LoadMoneyCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            // The path has the form
            // "{prefix}{version}/money{offset}/{OffSetStatus}{limit}/{LimitItem}".
            var path = $"{_prefix}{_version}{_moneyController}{_offset}/{OffSetStatus}{_limit}/{LimitItem}";
            IsBusy = true;
            var moneyRTOs = await _apiService.GetListAsync<MoneyRTO>(path,_variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<MoneyBind>>(moneyRTOs);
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
    private async void LoadShopCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;
            // Shops are requested with a fixed page size of 100.
            var path = $"{_prefix}{_version}{_shopController}{_offset}/{OffSetStatus}{_limit}/{100}";
            var shopRTOs = await _apiService.GetListAsync<ShopRTO>(path, _variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<ShopBind>>(shopRTOs);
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
    private async void LoadSectorProductCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            // Sector products are requested with a fixed page size of 1000.
            var path = $"{_prefix}{_version}{_sectorProductsController}{_offset}/{OffSetStatus}{_limit}/{1000}";
            IsBusy = true;
            var sectorProductRTOs = await _apiService.GetListAsync<SectorProductRTO>(path, _variableService.Token, cancelTokenSource.Token);
            var collection = _mapper.Map<List<SectorProductBind>>(sectorProductRTOs);
            SectorProductCollection.Clear();
            SectorProductCollection.AddRange(collection);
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
    /// The command parameter picks the target, "PRIMARY" or "SECONDARY"; any other value does
    /// nothing. A null from the file dialog keeps the current image.
    /// </summary>
    private void AddImage(string? option)
    {
        switch (option)
        {
            case "PRIMARY":
                var primaryImage = _fileDialogService.GetImageFromDialog();
                if (primaryImage != null)
                {
                    ImagePrimary = primaryImage;
                }
                break;
            case "SECONDARY":
                var secondaryImage = _fileDialogService.GetImageFromDialog();
                if (secondaryImage != null)
                {
                    ImageSecondary = secondaryImage;
                }
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Assigns the clipboard capture directly with no null check, unlike AddImage; any other option
    /// value does nothing.
    /// </summary>
    private void PasteImage(string? option)
    {
        switch (option)
        {
            case "PRIMARY":
                ImagePrimary = _sWFImageService.CaptureImageCopy();
                break;
            case "SECONDARY":
                ImageSecondary = _sWFImageService.CaptureImageCopy();
                break;
            default:
                break;
        }
    }
    /// <summary>
    /// Confirmation comes before the option check, so an unknown option still shows the dialog and
    /// then changes nothing.
    /// </summary>
    private void DeleteImage(string? option)
    {
        var ret = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
        if (ret == MessageBoxResult.OK)
        {
            switch (option)
            {
                case "PRIMARY":
                    ImagePrimary = null;
                    break;
                case "SECONDARY":
                    ImageSecondary = null;
                    break;
                default:
                    break;
            }
        }
    }
    /// <summary>
    /// Removes the row passed from the view's list; a null parameter is ignored. DeleteApply and
    /// DeleteDrug below work the same way.
    /// </summary>
    private void DeleteWayAdmin(WayAdminBind? obj)
    {
        if (obj != null)
        {
            WayAdminCollection.Remove(obj);
        }
    }
    private void DeleteApply(ApplyBind? obj)
    {
        if (obj != null)
        {
            ApplyCollection.Remove(obj);
        }
    }
    private void DeleteDrug(DrugBind? drug)
    {
        if (drug != null)
        {
            DrugCollection.Remove(drug);
        }
    }
    /// <summary>
    /// Besides the base navigation handling, it sets the top bar title to this page's title each
    /// time the view is shown.
    /// </summary>
    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
    }
    /// <summary>
    /// Backing field for Product; Create, CopyProduct, GetProductById and PopulateProduct replace
    /// it, while Clear only resets it.
    /// </summary>
    private ProductBind _product;
    private int _tabPageIndex;
    private ObservableCollection<SectorProductBind> _sectorProductCollection;
    private ObservableCollection<DrugBind> _drugCollection;
    private ObservableCollection<ApplyBind> _applyCollection;
    private ObservableCollection<WayAdminBind> _wayAdminCollection;
    private ObservableCollection<MoneyBind> _moneyCollection;
    private ObservableCollection<ShopBind> _shopCollection;
    private BitmapImage? _imagePrimary;
    private BitmapImage? _imageSecondary;
    private readonly IValidator<Utility.Models.InterfaceEntity.IProduct> _productValidator;
    private readonly IValidator<Utility.Models.InterfaceEntity.IStock> _stockValidator;
    private readonly IValidator<Utility.Models.InterfaceEntity.ISalePrice> _salePriceValidator;
    private readonly IValidator<Utility.Models.InterfaceEntity.ICostPrice> _costPricevalidator;
    private readonly IFileDialogService _fileDialogService;
    private readonly ISWFImageService _sWFImageService;
    /// <summary>
    /// Per-instance message tokens, one per lookup, created in the constructor and passed to the
    /// search views.
    /// </summary>
    private readonly string _subGroupToken;
    private readonly string _brandToken;
    private readonly string _packageToken;
    private readonly string _sourceProductToken;
    private readonly string _priorityToken;
    private readonly string _measureToken;
    private readonly string _applyToken;
    private readonly string _wayAdminToken;
    private readonly string _drugToken;
}
