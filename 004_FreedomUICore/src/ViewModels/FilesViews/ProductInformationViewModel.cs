/*
 * Shows one product read-only and lets the user add, paste or delete its primary and secondary
 * image. Navigation passes in a ProductMinBind. OnNavigateToAsync stores it and starts loading the
 * full product by id, and PopulateProduct turns the result into label/value rows and two image
 * sources. The image commands take "PRIMARY" or "SECONDARY" and act on ProductBind.Id, so they
 * target the product set by the last navigation. Uploads send the image bytes under a new GUID and
 * show a URL built from that GUID, and any failure resets IsBusy and is reported through the
 * status notify service.
 */
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using CommunityToolkit.Mvvm.Input;
using Freedom.Core;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Builder;
using Freedom.UICore.Interface;
using Freedom.UICore.Models;
using Freedom.Utility;
using Freedom.Utility.CloneObject;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using Freedom.Utility.Variables;

namespace Freedom.UICore.ViewModels.FilesViews;

public class ProductInformationViewModel : BaseViewModel
{
    private readonly IFileDialogService _fileDialogService;
    private readonly ISWFImageService _sWFImageService;
    private JsonSerializerOptions _jsonOptions;

    private ObservableCollection<AttributeInfo> _productAttibutes;
    private ImageSource _imagePrimary;
    private ImageSource _imageSecondary;

    /// <summary>
    /// These segments are appended to the prefix and version to form the endpoints. For id 42 the
    /// product is read from {prefix}{version}/Products/rto/42, and uploads post to
    /// {prefix}{version}/Products/uploadImage.
    /// </summary>
    private readonly string _productController = "/Products";
    private readonly string _uploadimage = "/uploadImage";
    private readonly string _rto = "/rto";

    public ProductInformationViewModel(IFileDialogService fileDialogService, ISWFImageService sWFImageService)
    {
        // OnNavigateToAsync hands this title to the top bar on each arrival.
        PageTitle = new PageTitle(Lang.ProductInformation, MaterialDesignIcons.LightbulbOnOutline);
        ProductAttibutes = new ObservableCollection<AttributeInfo>();

        // Each command takes a string from the view, and only "PRIMARY" and "SECONDARY" match a
        // switch case. Any other value does nothing in AddImage and PasteImage. DeleteImage still
        // asks for confirmation first and sets IsBusy for it.
        DeleteImageCommand = new RelayCommand<string>(DeleteImage);
        AddImageCommand = new RelayCommand<string>(AddImage);
        PasteImageCommand = new RelayCommand<string>(PasteImage);

        _fileDialogService = fileDialogService;
        _sWFImageService = sWFImageService;

        // Both images start as empty bitmaps. PopulateProduct and DeleteImage may later set them
        // to null.
        ImagePrimary = new BitmapImage();
        ImageSecondary = new BitmapImage();

        _jsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true
        };
        // OnNavigateToAsync replaces this with the value from the navigation tuple.
        ProductBind = new ProductMinBind();
    }

    public ICommand AddImageCommand { get; set; }
    public ICommand DeleteImageCommand { get; set; }
    public ICommand PasteImageCommand { get; set; }
    /// <summary>
    /// The setters go through SetProperty, so the view is notified when a whole collection or image
    /// is swapped, as PopulateProduct does.
    /// </summary>
    public ObservableCollection<AttributeInfo> ProductAttibutes { get => _productAttibutes; set => SetProperty(ref _productAttibutes, value); }
    public ImageSource ImagePrimary { get => _imagePrimary; set => SetProperty(ref _imagePrimary, value); }
    public ImageSource ImageSecondary { get => _imageSecondary; set => SetProperty(ref _imageSecondary, value); }
    /// <summary>
    /// A plain auto-property with no change notification, so reassigning it does not notify the
    /// view.
    /// </summary>
    public ProductMinBind ProductBind { get; set; }
    /// <summary>
    /// An async void method called without awaiting from OnNavigateToAsync, so every exception has
    /// to be caught here and shown. Each call creates a new token source with the timeout from the
    /// find-resources service. An id of 0 returns before any request is made.
    /// </summary>
    private async void GetProductById(int id)
    {
        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());

        if (id == 0)
            return;

        try
        {
            IsBusy = true;
            var path = $"{_prefix}{_version}{_productController}{_rto}/{id}";

            ProductRTO productRTO = await _apiService.GetEntityAsync<ProductRTO>(path, _variableService.Token, _cancelTokenSource.Token);
            // IsBusy is cleared before the rows are built. If PopulateProduct throws, the catch
            // clears it again and shows the message.
            IsBusy = false;

            PopulateProduct(productRTO);
            // After a successful load, EnableControl is set to false and focus moves to the
            // txtName textbox.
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
    /// A null product returns early and leaves the previous rows and images in place. Otherwise one
    /// row is built per field in a fixed display order. Decimals use "N2", so 1234.5 shows as
    /// 1,234.50 under an en-US culture. Flags become Yes/No, ids are shown as raw integers, and the
    /// expiration is converted to local time and shown as a short date.
    /// </summary>
    private void PopulateProduct(ProductRTO ent)
    {
        if (ent == null)
            return;

        ProductAttibutes = new ObservableCollection<AttributeInfo> 
        { new (Lang.ProductCode, ent.Code),
          new (Lang.ProviderCode, ent.CodeProvider),
          new (Lang.Barcode, ent.Barcode),
          new (Lang.Description, ent.Name),
          new (Lang.GenericName, ent.GenericName),
          new (Lang.Group, ent.GroupName),
          new (Lang.SubGroup, ent.SubGroupName),
          new (Lang.Brand, ent.BrandName),
          new (Lang.Package, ent.PackageName),
          new (Lang.SourceProduct, ent.SourceName),
          new (Lang.Measure, ent.MeasureName),
          new (Lang.Priority, ent.PriorityName),
          new (Lang.Weight, ent.Weight.ToString("N2")),
          new (Lang.MinimumStock, ent.StockMin.ToString("N2")),
          new (Lang.MaximumStock, ent.StockMax.ToString("N2")),
          new (Lang.TaxRate, ent.TaxRate.ToString("N2")),
          new (Lang.DiscountMaxRate, ent.MaxDiscount.ToString("N2")),
          new (Lang.CommissionSale, ent.ComissionSale.ToString("N2")),
          new (Lang.QuantityPerBox, ent.QuantityBox.ToString("N2")),
          new (Lang.Wholesaler, ent.Wholesaler ? Lang.Yes : Lang.No),
          new (Lang.PayTax, ent.PayTax ? Lang.Yes : Lang.No),
          new (Lang.ProductActive, ent.IsActive ? Lang.Yes : Lang.No),
          new (Lang.ProductChecked, ent.ProCheck ? Lang.Yes : Lang.No),
          new (Lang.Service, ent.IsService ? Lang.Yes : Lang.No),
          new (Lang.AlterStock, ent.AlterStock ? Lang.Yes : Lang.No),
          new (Lang.Money, ent.MoneyId.ToString()),
          new (Lang.Shop, ent.ShopId.ToString()),
          new (Lang.CostPrice, ent.CostPrice.ToString("N2")),
          new (Lang.SalePrice, ent.SalePrice.ToString("N2")),
          new (Lang.StockQuantity, ent.StockQuantity.ToString("N2")),
          new (Lang.Expiration, ent.Expiration.ToDateTimeLocal().ToShortDateString()),
          new (Lang.Sector, ent.SectorId.ToString()),
          new (Lang.Shelving, ent.Shelving.ToString()),
          new (Lang.Side, ent.Side.ToString()),
          new (Lang.Column, ent.Column.ToString()),
          new (Lang.Line, ent.Line.ToString()),

        };
        // A null or empty URL clears the image. A string that is not an absolute URI makes the Uri
        // constructor throw, and GetProductById's catch reports that error.
        ImagePrimary = string.IsNullOrEmpty(ent.UrlPrimaryImage)
                             ? null :
                             new BitmapImage(new Uri(ent.UrlPrimaryImage));
        ImageSecondary = string.IsNullOrEmpty(ent.UrlSecondaryImage)
                         ? null
                         : new BitmapImage(new Uri(ent.UrlSecondaryImage));
    }
    /// <summary>
    /// A null result from the dialog means the user cancelled, and the branch ends without touching
    /// IsBusy. Each upload gets its own 15 s timeout (15000 ms). A null URL leaves the current
    /// image shown.
    /// </summary>
    private async void AddImage(string option)
    {
        
        try
        {
            switch (option)
            {
                case "PRIMARY":
                    var image = _fileDialogService.GetImageFromDialog();
                    if (image == null)
                        break;
                    IsBusy = true;
                    CancellationTokenSource tokenSource = new CancellationTokenSource();
                    tokenSource.CancelAfter(15000);

                    string? url = await UploadImage(ProductBind.Id, EnumProducts.Primary, image, tokenSource.Token);
                    if (url != null) ImagePrimary = new BitmapImage(new Uri(url));
                    IsBusy = false;
                    break;
                case "SECONDARY":
                    var imageSec = _fileDialogService.GetImageFromDialog();
                    if (imageSec != null)
                    {
                        IsBusy = true;
                        CancellationTokenSource tokenSourceSec = new CancellationTokenSource();
                        tokenSourceSec.CancelAfter(15000);

                        // This url is the variable declared in the PRIMARY section, since all
                        // switch sections share one scope. It is assigned here before it is read.
                        url = await UploadImage(ProductBind.Id, EnumProducts.Secondary, imageSec, tokenSourceSec.Token);
                        if (url != null) ImageSecondary = new BitmapImage(new Uri(url));
                        IsBusy = false;
                    }
                    break;
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
    }
    /// <summary>
    /// The DTO always has Id 0 and a fresh PhotoId GUID, and PhotoIndex is the enum's integer
    /// value. The cast to BitmapSource always succeeds because BitmapImage derives from it.
    /// </summary>
    private async Task<string?> UploadImage(int productId, EnumProducts index, BitmapImage image, CancellationToken cancellationToken)
    {
        try
        {
            ProductImageDto productImageDto = new ProductImageDto
            {
                ProductId = productId,
                Id = 0,
                PhotoIndex = (int)index,
                PhotoId = Guid.NewGuid(),
                TenantId = _variableService.CompanyRTO.Id,
                PhotoObject = _sWFImageService.ImageToByteArray((BitmapSource)image)
            };

            var path = _prefix + _version + _productController + _uploadimage;
            // A false result (the service has already shown the error) returns null, and an
            // exception from the call is rethrown; either way the caller does not show a new URL.
            bool resp = await _apiService.PostAsync(path, productImageDto, _variableService.Token, cancellationToken);
            IsBusy = false;
            if (!resp) return null;

            // The URL is built locally from the GUID sent in the DTO, not read from the response.
            // It therefore names the object this upload stored, whatever the server returns beyond
            // success.
            return $"{GlobalStatic.GCSBucketImagePath}{productImageDto.PhotoId}";
        }
        catch (Exception ex)
        {
            IsBusy = false;
            // Only the message is carried into the new exception. The calling command's catch
            // shows that message and clears IsBusy.
            throw new Exception(ex.Message);
        }
    }
    /// <summary>
    /// Follows the same flow as AddImage, but the image comes from CaptureImageCopy. A null result
    /// means nothing was captured, and the branch ends without a request.
    /// </summary>
    private async void PasteImage(string option)
    {
        try
        {
            switch (option)
            {
                case "PRIMARY":
                    var image = _sWFImageService.CaptureImageCopy();
                    if (image == null)
                        break;
                    IsBusy = true;
                    CancellationTokenSource tokenSource = new CancellationTokenSource();
                    tokenSource.CancelAfter(15000);

                    string? url = await UploadImage(ProductBind.Id, EnumProducts.Primary, image, tokenSource.Token);
                    if (url != null) ImagePrimary = new BitmapImage(new Uri(url));
                    IsBusy = false;
                    break;
                case "SECONDARY":
                    var imageSec = _sWFImageService.CaptureImageCopy();
                    if (imageSec != null)
                    {
                        IsBusy = true;
                        CancellationTokenSource tokenSourceSec = new CancellationTokenSource();
                        tokenSourceSec.CancelAfter(15000);

                        url = await UploadImage(ProductBind.Id, EnumProducts.Secondary, imageSec, tokenSourceSec.Token);
                        if (url != null) ImageSecondary = new BitmapImage(new Uri(url));
                        IsBusy = false;
                    }
                    break;
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
    }
    /// <summary>
    /// The confirmation is shown before anything else, and any answer other than OK returns before
    /// IsBusy is set. A single token source with a 15 s timeout covers whichever branch runs.
    /// </summary>
    private async void DeleteImage(string option)
    {
        var result = _messageService.ShowConfirmation(Lang.DoYouReallyWantToDelete, Lang.Delete);
        if (result != MessageBoxResult.OK)
            return;
        try
        {
            CancellationTokenSource tokenSource = new CancellationTokenSource();
            tokenSource.CancelAfter(15000);

            IsBusy = true;
            switch (option)
            {
                case "PRIMARY":
                    // The local image is cleared only after the delete call succeeds.
                    if (await DeleteImage(ProductBind.Id, (int)EnumProducts.Primary, tokenSource.Token))
                        ImagePrimary = null;
                    break;
                case "SECONDARY":
                    if (await DeleteImage(ProductBind.Id, (int)EnumProducts.Secondary, tokenSource.Token))
                        ImageSecondary = null;
                    break;
            }

            IsBusy = false;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
    }
    /// <summary>
    /// The URL puts the product and the index in the path. For product 42 with index 1 it is
    /// {prefix}{version}/Products/42/imageIndex/1/deleteimage. The API service's boolean is
    /// returned unchanged. On an exception, IsBusy is cleared and only the message is rethrown.
    /// </summary>
    private async Task<bool> DeleteImage(int productId, int imageIndex, CancellationToken cancellationToken)
    {
        try
        {
            var path = $"{_prefix}{_version}{_productController}/{productId}/imageIndex/{imageIndex}/deleteimage";
            bool resp = await _apiService.DeleteAsync(path, _variableService.Token, cancellationToken);
            return resp;
        }
        catch (Exception ex)
        {
            IsBusy = false;
            throw new Exception(ex.Message);
        }
    }
    /// <summary>
    /// Only a NavigationParameter whose ObjectTuple is a Tuple&lt;object, object&gt; is unpacked.
    /// Item1 becomes NavParameter.ObjectModel, which GoBack later passes on, and Item2 supplies the
    /// product.
    /// </summary>
    public override void OnNavigateToAsync(object parameter)
    {
        _topBarService.SetPageTitle(PageTitle);

        if ((parameter is NavigationParameter navParameter))
        {
            NavParameter = navParameter;
            if (navParameter.ObjectTuple is Tuple<object, object> tuple)
            {
                if (tuple.Item1 is NavigationParameter navModel)
                {
                    NavParameter.ObjectModel = navModel;
                }

                if (tuple.Item2 is ProductMinBind productBind)
                {
                    // ProductBind takes the CloneJson result, while the fetch uses Id from the
                    // passed object. The method returns before the product has loaded, because
                    // GetProductById is not awaited.
                    ProductBind = productBind.CloneJson();
                    GetProductById(productBind.Id);
                }
            }
        }
    }
    /// <summary>
    /// This relies on OnNavigateToAsync having set NavParameter. It returns to
    /// NavParameter.ViewGoBack and passes along the ObjectModel saved on arrival.
    /// </summary>
    public override void GoBack()
    {
        base.GoBack();
        _navigationService
            .HavingParameter(x => x.SetPassObject(NavParameter.ObjectModel))
            .Navigate(NavParameter.ViewGoBack);
    }
}
