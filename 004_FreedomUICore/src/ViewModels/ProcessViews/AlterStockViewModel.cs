/*
 * Loads one product by its code and records an increase or decrease of its stock in the current
 * shop. The constructor fills the operation-type and sector lists and seeds default dates. A
 * product can be found by a typed code, by a code passed through navigation or the clipboard, or
 * by a pick in the product search view, which replies through the messenger under this instance's
 * token. ProductSearch copies the product's location, lot and dates into AlterStockBind and locks
 * the search, and Save turns the setting type and quantity into an increment or decrement request,
 * validates it and PUTs it. Clear returns the form to its empty, searchable state.
 */
using CommunityToolkit.Mvvm.Input;
using Freedom.Core.Selector;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Helper;
using Freedom.UICore.Models;
using Freedom.UICore.Models.RequestCondition;
using Freedom.UICore.SendingMessages;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.SearchViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Media;
using System.Windows.Input;
using FluentValidation;
using CommunityToolkit.Mvvm.Messaging;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.UICore.ViewModels.ProcessViews;

/// <summary>
/// EnableControl acts as the form's mode flag here: it is true while no product is loaded and a
/// code can be searched, and false once ProductSearch has filled the form; Save does nothing while
/// it is true.
/// </summary>
public class AlterStockViewModel : BaseViewModel
{
    /// <summary>
    /// Fixed path segments joined into the product lookup URL in ProductSearch.
    /// </summary>
    private readonly string _products = "products";
    private readonly string _shopid = "shopid";
    private readonly string _code = "code";
    private readonly string _rto = "rto";
    /// <summary>
    /// Passed both to the messenger registration and to the product search view in GetProduct,
    /// tying the search view's reply to this instance.
    /// </summary>
    private readonly string _productToken;
    private readonly IValidator<IAlterStock> _validator;
    private ImageSource _imagePrimary;

    private ObservableCollection<OperationTypeBind> _operationTypeCollection;
    private AlterStockBind _alterStockBind;
    private ProductBind _productBind;
    private ObservableCollection<SectorProductBind> _sectorProductCollection;
    private ObservableCollection<SettingType> _settingTypeCollection;

    private string _productCodeSearch;
    /// <summary>
    /// Kept as the raw text of the input box and converted with ToDecimal only inside Save.
    /// </summary>
    private string _quantity = "0";
    private string _manufactureDate;
    private string _expireDate;

    /// <summary>
    /// 0 means no setting type is chosen; 1 and 2 match the Ids in SettingTypeCollection and pick
    /// increment or decrement in Save.
    /// </summary>
    private int _settingTypeKey;
    private bool _goBackButtonVisible;
    private bool _searchButtonVisible;

    /// <summary>
    /// _productToken is assigned last, which is enough because it is first read when
    /// GetProductCommand runs, after construction.
    /// </summary>
    public AlterStockViewModel(IValidator<IAlterStock> validator)
    {
        PageTitle = new PageTitle(Lang.StockModification, MaterialDesignIcons.ViewGridPlus);
        _validator = validator;
        ProductBind = new();
        AlterStockBind = new();
        OperationTypeCollection = [];
        SectorProductCollection = [];

        ProductSearchCommand = new RelayCommand(ProductSearch);
        SaveCommand = new RelayCommand(Save);
        CancelCommand = new RelayCommand(Cancel);
        GetProductCommand = new RelayCommand(GetProduct);

        // Must follow the creation of AlterStockBind, because it writes into it; the date texts it
        // sets also copy today into AlterStockBind.Manufactory and Expiration through their
        // setters when DatetimeHelper accepts them.
        ResetEntities();
        SettingTypeCollection = [
            new SettingType { Id = 1, Name = Lang.Increment.ToUpper() },
            new SettingType { Id = 2, Name = Lang.Decrement.ToUpper() }];

        // Both loads are async void, so they keep running after the constructor returns and may
        // finish in either order.
        LoadSectorProduct();
        LoadOperationTypeCollection();
        EnableControl = true;
        _productToken = Guid.NewGuid().ToString();
    }

    private void GetProduct()
    {
        // The handler is registered before navigating, so it is already in place when the search
        // view sends its selection. Only the first item of the reply is used; an empty reply
        // changes nothing, and otherwise the code goes through the same ProductSearch as a typed
        // code.
        WeakMessengerPlus.RegisterPlus<VMSendMessage<ProductMinBind>, string>(
                                    WeakReferenceMessenger.Default,
                                    this, _productToken,
                                    (r, m) =>
                                    {
                                        ProductMinBind messageValue = m.Value.FirstOrDefault();
                                        if (messageValue != null)
                                        {
                                            ProductCodeSearch = messageValue.Code;
                                            ProductSearch(ProductCodeSearch);
                                        }
                                    });

        // GoBackOnSelect sends the search view back to AlterStockView after a pick, and both entry
        // checks are switched off for this search.
        ProductRequestCondition request = new()
        {
            GoBackOnSelect = true,
            CheckMoneyBeforeEnter = false,
            CheckStockBeforeEnter = false,
            MoneyId = _variableService.MoneyRTO.Id,
        };

        _navigationService
        .HavingParameter(x => x
        .SetViewGoBack(typeof(AlterStockView))
        .SetMessageToken(_productToken)
        .SetPassObject(request))
        .Navigate<ProductSearchView>();
    }

    public bool GoBackButtonVisible
    {
        get => _goBackButtonVisible;
        set => SetProperty(ref _goBackButtonVisible, value);
    }

    public bool SearchButtonVisible
    {
        get => _searchButtonVisible;
        set => SetProperty(ref _searchButtonVisible, value);
    }

    public ProductBind ProductBind
    {
        get => _productBind;
        set => SetProperty(ref _productBind, value);
    }

    public AlterStockBind AlterStockBind
    {
        get => _alterStockBind;
        set => SetProperty(ref _alterStockBind, value);
    }

    public ImageSource ImagePrimary
    {
        get => _imagePrimary;
        set => SetProperty(ref _imagePrimary, value);
    }

    public ObservableCollection<OperationTypeBind> OperationTypeCollection
    {
        get => _operationTypeCollection;
        set => SetProperty(ref _operationTypeCollection, value);
    }

    public ObservableCollection<SectorProductBind> SectorProductCollection
    {
        get => _sectorProductCollection;
        set => SetProperty(ref _sectorProductCollection, value);
    }

    public ObservableCollection<SettingType> SettingTypeCollection
    {
        get => _settingTypeCollection;
        set => SetProperty(ref _settingTypeCollection, value);
    }

    public string ProductCodeSearch
    {
        get => _productCodeSearch;
        set
        {
            if (value != null && DatetimeHelper.IsValidDate(value))
            {
                AlterStockBind.Manufactory = DatetimeHelper.ToDateTimeUtc(value);
            }

            SetProperty(ref _productCodeSearch, value);
        }
    }

    /// <summary>
    /// Only text that DatetimeHelper.IsValidDate accepts is copied, as a UTC DateTime, into
    /// AlterStockBind.Manufactory; null or unparseable text is still stored and shown but leaves
    /// the bind's previous date in place.
    /// </summary>
    public string ManufactureDate
    {
        get => _manufactureDate;
        set
        {
            if (value != null && DatetimeHelper.IsValidDate(value))
            {
                AlterStockBind.Manufactory = DatetimeHelper.ToDateTimeUtc(value);
            }

            SetProperty(ref _manufactureDate, value);
        }
    }

    /// <summary>
    /// Follows the same rule as ManufactureDate but writes AlterStockBind.Expiration.
    /// </summary>
    public string ExpireDate
    {
        get => _expireDate;
        set
        {
            if (value != null && DatetimeHelper.IsValidDate(value))
            {
                AlterStockBind.Expiration = DatetimeHelper.ToDateTimeUtc(value);
            }

            SetProperty(ref _expireDate, value);
        }
    }

    public string Quantity
    {
        get => _quantity;
        set => SetProperty(ref _quantity, value);
    }

    public int SettingTypeKey
    {
        get => _settingTypeKey;
        set
        {
            SetProperty(ref _settingTypeKey, value);
        }
    }

    public ICommand ProductSearchCommand { get; private set; }
    public ICommand GetProductCommand { get; private set; }
    public ICommand SaveCommand { get; private set; }
    public ICommand CancelCommand { get; private set; }

    /// <summary>
    /// Each of the two constructor loads uses its own token source, so when they overlap neither
    /// disposes the source the other is still using.
    /// </summary>
    private async void LoadSectorProduct()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            // Requests only the first LimitItem sector products (offset 0), so any beyond that
            // limit never reach the list.
            string path = $"{_prefix}{_version}/SectorProducts/offset/0/limit/{_variableService.LimitItem}";
            IsBusy = true;
            IEnumerable<SectorProductRTO> response = await _apiService.GetListAsync<SectorProductRTO>(path, _variableService.Token, cancelTokenSource.Token);
            List<SectorProductBind> collection = _mapper.Map<List<SectorProductBind>>(response);
            // The existing collection is cleared and refilled rather than replaced, so anything
            // bound to SectorProductCollection keeps the same instance.
            SectorProductCollection.Clear();
            SectorProductCollection.AddRange(collection);

            IsBusy = false;
        }
        catch (Exception ex)
        {
            // Any failure ends here, including the cancellation raised when the CancelAfter
            // timeout expires: the busy flag is cleared and the message is shown.
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
        finally
        {
            cancelTokenSource.Dispose();
        }
    }

    private async void LoadOperationTypeCollection()
    {
        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            int subClassId = 8; //Alterar o Stock
            // Requests only operation types of that subclass; the offset comes from OffSetStatus
            // and the page size from LimitItem.
            string path = $"{_prefix}{_version}/OperationTypes{_offset}/{OffSetStatus}{_limit}/{_variableService.LimitItem}/subclass/{subClassId}";
            IsBusy = true;
            IEnumerable<OperationTypeRTO> response = await _apiService.GetListAsync<OperationTypeRTO>(path, _variableService.Token, cancelTokenSource.Token);
            List<OperationTypeBind> collection = _mapper.Map<List<OperationTypeBind>>(response);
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

    private void ProductSearch()
    {
        // Command entry point that searches with whatever text is currently in the code box.
        ProductSearch(ProductCodeSearch);
    }

    /// <summary>
    /// Fetches one product of the current shop by code and loads it into the form. An empty or null
    /// code only shows a warning. The code is URL-encoded before it is placed in the path, giving
    /// for shop 3 a path like products/rto/shopid/3/code/{encoded code}.
    /// </summary>
    private async void ProductSearch(string codeProduct)
    {
        if (string.IsNullOrEmpty(codeProduct))
        {
            _statusNotifyService.ShowWarning(Lang.ProductCodeIsInvalid);
            return;
        }

        // Unlike the list loads, this search uses the base class's _cancelTokenSource field rather
        // than a local source.
        _cancelTokenSource = new();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            string code = codeProduct.ToUrlEncodeClient().ToString();
            int shopid = _variableService.ShopRTO.Id;

            string path = $"{_prefix}{_version}/{_products}/{_rto}/{_shopid}/{shopid}/{_code}/{code}";

            IsBusy = true;
            var entity = await _apiService.GetEntityAsync<ProductRTO>(path, _variableService.Token, _cancelTokenSource.Token);

            // Locks the search side and unlocks Save once the product has arrived; if the request
            // throws, this line is skipped and the form stays searchable.
            EnableControl = false;

            ProductRTO ent = entity;

            // The product is converted with the en-US culture, whatever the machine's own culture
            // is.
            CultureInfo culture = new CultureInfo("en-US");
            ProductBind = ExpressionProduct.ToProductBind.Invoke(ent, culture);
            // Runs inside the try, so an image URL that new Uri rejects is reported like any other
            // error.
            SetAlterStockInfo(ent);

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
    /// Copies the product's location (sector, shelving, line, column, side), lot, dates, tenant and
    /// shop into AlterStockBind, and stamps it with the current time and the signed-in user's Id.
    /// </summary>
    private void SetAlterStockInfo(ProductRTO prd)
    {
        AlterStockBind.AlterDate = DateTime.Now;
        AlterStockBind.Column = prd.Column;
        AlterStockBind.TenantId = prd.TenantId;
        AlterStockBind.Expiration = prd.Expiration;
        AlterStockBind.Line = prd.Line;
        AlterStockBind.Lote = prd.Lote;
        AlterStockBind.Manufactory = prd.Manufactory;
        AlterStockBind.NoteReason = Lang.StockModification.ToUpper();
        AlterStockBind.ProductId = prd.Id;
        AlterStockBind.SectorId = prd.SectorId;
        AlterStockBind.Shelving = prd.Shelving;
        AlterStockBind.Side = prd.Side;
        AlterStockBind.ShopId = prd.ShopId;
        AlterStockBind.UserId = _variableService.UserRTO.Id;

        // Going through the date setters round-trips each date: the ToShortDateString text is
        // parsed back into the bind when DatetimeHelper accepts it, so the bind ends up with the
        // ToDateTimeUtc form rather than the raw value assigned above.
        ManufactureDate = prd.Manufactory.ToShortDateString();
        ExpireDate = prd.Expiration.ToShortDateString();

        // A product without an image URL clears the image.
        ImagePrimary = string.IsNullOrEmpty(prd.UrlPrimaryImage) ? default : new System.Windows.Media.Imaging.BitmapImage(new Uri(prd.UrlPrimaryImage));
    }

    /// <summary>
    /// Seeds a fresh form with the current time, the standard note and today as both date texts.
    /// </summary>
    private void ResetEntities()
    {
        AlterStockBind.AlterDate = DateTime.Now;
        AlterStockBind.NoteReason = Lang.StockModification.ToUpper();
        ManufactureDate = DateTime.Now.ToShortDateString();
        ExpireDate = DateTime.Now.ToShortDateString();
    }

    private void Cancel()
    {
        Clear();
    }

    /// <summary>
    /// Returns to the searchable state after a cancel or a save: both binds reset, no setting type,
    /// quantity "0", empty date and code texts, and no image.
    /// </summary>
    private void Clear()
    {
        ProductBind.ResetEntity();
        AlterStockBind.ResetEntity();
        SettingTypeKey = 0;
        Quantity = "0";
        ManufactureDate = "";
        ExpireDate = "";
        ProductCodeSearch = "";
        EnableControl = true;
        ImagePrimary = null;
    }

    private async void Save()
    {
        // There is nothing to save until a product has been loaded, because ProductSearch is what
        // sets EnableControl to false.
        if (EnableControl) return;

        // A quantity of 0 is refused; whether stock goes up or down comes only from the setting
        // type.
        if (Quantity.ToDecimal() == 0)
        {
            _statusNotifyService.ShowWarning("On Save: " + Lang.QuantityIsNotValid);
            return;
        }

        if (SettingTypeKey == 0)
        {
            _statusNotifyService.ShowWarning("On Save: " + Lang.SettingTypeStockIsInvalid);
            return;
        }

        // Exactly one of Increase and Decrease carries the quantity: with SettingTypeKey 2 and
        // Quantity "5", Increase is 0 and Decrease is 5.
        AlterStockBind.Increase = SettingTypeKey == 1 ? Quantity.ToDecimal() : 0;
        AlterStockBind.Decrease = SettingTypeKey == 2 ? Quantity.ToDecimal() : 0;
        AlterStockBind.SettingType = (SettingTypeKey == 1 ? "Increment" : Lang.Decrement);

        // Validation runs after the three fields above are set, so its rules see their final
        // values; only the first error is shown.
        var validResult = _validator.Validate(AlterStockBind);

        if (!validResult.IsValid)
        {
            _statusNotifyService.ShowWarning("On Save: " + validResult.Errors.FirstOrDefault().ErrorMessage);
            return;
        }

        AlterStockDto alterstock = _mapper.Map<AlterStockDto>(AlterStockBind);

        var cancelTokenSource = new CancellationTokenSource();
        cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        IsBusy = true;

        // The setting type also picks the endpoint, /api/v1/AlterStock/increment or
        // /api/v1/AlterStock/decrement; this path is written in full rather than built from
        // _prefix and _version.
        string settingType = SettingTypeKey == 1 ? "increment" : "decrement";
        string path = "/api/v1/AlterStock/" + settingType;

        bool successonse = await _apiService.PutAsync<AlterStockDto>(path, alterstock, _variableService.Token, cancelTokenSource.Token);
        cancelTokenSource.Dispose();

        // A false result only clears the busy flag and keeps the form as it is, so the same entry
        // can be sent again; no message is shown here.
        if (!successonse)
        {
            IsBusy = false;

            return;
        }

        IsBusy = false;
        // Clear runs before the success notice, leaving the form ready for the next product.
        Clear();
        _statusNotifyService.ShowSuccess(Lang.SuccessfulEntry);
    }

    public override void OnNavigateToAsync(object parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);

        // Clipboard text is taken as a product code and the clipboard is then emptied, so the same
        // text is not picked up on the next visit; the code is only placed in the box, not
        // searched.
        if (!string.IsNullOrEmpty(System.Windows.Clipboard.GetText()))
        {
            ProductCodeSearch = System.Windows.Clipboard.GetText();
            System.Windows.Clipboard.Clear();
        }

        // These are the defaults for a plain visit: search button shown, back button hidden, and
        // no parameter kept from an earlier visit.
        SearchButtonVisible = true;
        GoBackButtonVisible = false;

        NavParameter = null;

        if (parameter != null && parameter is NavigationParameter nav)
        {
            NavParameter = nav;

            // A true bool Condition means the page was opened to return somewhere, so the back
            // button is shown and the search button hidden.
            if (nav.Condition is bool condBool)
            {
                GoBackButtonVisible = condBool;
                SearchButtonVisible = !condBool;
            }

            // A tuple carries the caller's own NavigationParameter in Item1, kept for GoBack, and
            // a product code in Item2, which overrides any clipboard code set above.
            if (nav.ObjectTuple != null && nav.ObjectTuple is Tuple<object, object> customTup)
            {
                NavParameter.ObjectModel = customTup.Item1 as NavigationParameter;
                ProductCodeSearch = customTup.Item2 as string;
            }
        }

        FocusInitialize("txtProductSearch");
    }

    /// <summary>
    /// Clears the form, then navigates to NavParameter.ViewGoBack, forwarding the token, back-view
    /// and object of the nested parameter saved by OnNavigateToAsync so that page can rebuild its
    /// own route back. A missing nested parameter passes nulls, and errors are shown rather than
    /// thrown.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        try
        {
            Clear();

            if (NavParameter != null && NavParameter is NavigationParameter nav)
            {
                NavigationParameter navModel = nav.ObjectModel as NavigationParameter;

                _navigationService
                .HavingParameter(x => x
                .SetCondition(GoBackButtonVisible)
                .SetMessageToken(navModel?.SendMessageToken)
                .SetViewGoBack(navModel?.ViewGoBack)
                .SetPassObject(navModel?.ObjectModel))
                .Navigate(NavParameter.ViewGoBack);
            }
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }
}
