using CommunityToolkit.Mvvm.Input;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.Frontend.Models.BindableSqlite;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.Report.CoreInterface;
using Freedom.Report.ReportInterface;
using Freedom.SWForms.Inteface;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Models;
using Freedom.UICore.Views.ProcessViews;
using Freedom.UICore.Views.ReportViews;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using System.Collections.ObjectModel;
using System.Text.Json;
using System.Windows.Controls;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews;

/// <summary>
/// Price tags: rows entered by product code, printed in the format chosen in the carousel, and
/// kept in the local store to be taken up again.
/// </summary>
public class PriceTagViewModel : BaseViewModel
{
    #region Endpoints
    private readonly string _products = "/products";
    private readonly string _rpt = "/rpt";
    private readonly string _code = "/code";
    #endregion

    #region Grid columns
    private const int CodeColumn = 0;
    private const int QuantityColumn = 4;
    #endregion

    #region private readonly Services
    private readonly IPriceTagPrintService _priceTagPrintService;
    private readonly IPrintDialogService _printDialogService;
    private readonly IFileService _fileService;
    private readonly IPriceTagRepository _priceTagRepository;
    #endregion

    #region Fields
    private bool _isCellEditing;
    private int _columnIndex = -1;
    private int _rowIndex = -1;
    private ObservableCollection<PriceTagBind> _priceTagCollection;
    #endregion

    #region Ctor.
    public PriceTagViewModel(IPriceTagPrintService priceTagPrintService, IPrintDialogService printDialogService,
                             IFileService fileService, IPriceTagRepository priceTagRepository)
    {
        PageTitle = new(Lang.PriceTag, MaterialDesignIcons.Tag);

        _priceTagPrintService = priceTagPrintService;
        _printDialogService = printDialogService;
        _fileService = fileService;
        _priceTagRepository = priceTagRepository;

        PrintCommand = new RelayCommand<PriceTagFormatItem>(Print);
        AddRowCommand = new RelayCommand(AddRow);
        DeleteRowCommand = new RelayCommand<PriceTagBind>(DeleteRow);
        StorePriceTagCommand = new RelayCommand(StorePriceTags);
        FollowPriceTagCommand = new RelayCommand(FollowPriceTags);
        TakeUpPriceTagCommand = new RelayCommand<PriceTagStoreBind>(TakeUpPriceTags);

        CarouselItems = [];
        PriceTagStoreCollection = [];
        PriceTagCollection = [];
        AddRow();
    }
    #endregion

    #region Events
    /// <summary>Asks the view to select the cell at a row and column index.</summary>
    public event Action<int, int>? SelectDgCell;

    /// <summary>Asks the view for the grid row of a tag's RowId; null when it has none in view.</summary>
    public event Func<Guid, DataGridRow?>? FilterDGbyItemId;
    #endregion

    #region Public ICommands
    public ICommand PrintCommand { get; private set; }
    public ICommand AddRowCommand { get; private set; }
    public ICommand DeleteRowCommand { get; private set; }
    public ICommand StorePriceTagCommand { get; private set; }
    public ICommand FollowPriceTagCommand { get; private set; }
    public ICommand TakeUpPriceTagCommand { get; private set; }
    #endregion

    #region Public Properties
    public ObservableCollection<PriceTagFormatItem> CarouselItems { get; }

    public ObservableCollection<PriceTagStoreBind> PriceTagStoreCollection { get; }

    public ObservableCollection<PriceTagBind> PriceTagCollection
    {
        get => _priceTagCollection;
        set => SetProperty(ref _priceTagCollection, value);
    }
    #endregion

    #region Methods

    /// <summary>
    /// The seven formats of the price tag print service: the PDF ones are shown in the report
    /// viewer, ZPL and TSPL go to a printer chosen in the print dialog.
    /// </summary>
    public void AddCarouselItems()
    {
        CarouselItems.Add(new($"{Lang.Product} PDF 45x15", MaterialDesignIcons.Tag, tags => ShowPdf("PriceTagProduct45x15.pdf", _priceTagPrintService.PrintTagProductPdf45x15(tags))));
        CarouselItems.Add(new($"{Lang.Product} PDF 950x350", MaterialDesignIcons.Tag, tags => ShowPdf("PriceTagProduct950x350.pdf", _priceTagPrintService.PrintTagProductPdf950x350(tags))));
        CarouselItems.Add(new($"{Lang.Product} PDF 1450x350", MaterialDesignIcons.Tag, tags => ShowPdf("PriceTagProduct1450x350.pdf", _priceTagPrintService.PrintTagProductPdf1450x350(tags))));
        CarouselItems.Add(new($"{Lang.Shelving} PDF 950x350", MaterialDesignIcons.TagTextOutline, tags => ShowPdf("PriceTagShelves950x350.pdf", _priceTagPrintService.PrintTagShelvesPdf950x350(tags))));
        CarouselItems.Add(new($"{Lang.Shelving} PDF 1450x350", MaterialDesignIcons.TagTextOutline, tags => ShowPdf("PriceTagShelves1450x350.pdf", _priceTagPrintService.PrintTagShelvesPdf1450x350(tags))));
        CarouselItems.Add(new($"{Lang.Product} ZPL 55x25", MaterialDesignIcons.Printer, tags => PrintToPrinter(printerName => _priceTagPrintService.PrintTagProductZPL55x25(tags, printerName))));
        CarouselItems.Add(new($"{Lang.Product} TSPL 55x28", MaterialDesignIcons.Printer, tags => PrintToPrinter(printerName => _priceTagPrintService.PrintTagProductTSPL_55x28(tags, printerName, true))));
    }

    /// <summary>
    /// Prints the rows that hold a product and at least one tag.
    /// </summary>
    private void Print(PriceTagFormatItem format)
    {
        List<PriceTagBind> priceTags = [.. PriceTagCollection.Where(x => !string.IsNullOrEmpty(x.Name) && x.Quantity > 0)];
        if (priceTags.Count == 0)
        {
            _statusNotifyService.ShowWarning(Lang.NoRecordsToPrint);
            return;
        }

        try
        {
            format.Print(priceTags);
        }
        catch (Exception ex)
        {
            _statusNotifyService.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// A cancelled print dialog gives an empty name, and nothing is printed.
    /// </summary>
    private void PrintToPrinter(Action<string> print)
    {
        string printerName = _printDialogService.GetPrinterName();
        if (!string.IsNullOrEmpty(printerName))
        {
            print(printerName);
        }
    }

    /// <summary>
    /// Writes the PDF anew under the reports folder and opens it in the report viewer, which comes
    /// back here.
    /// </summary>
    private void ShowPdf(string fileName, byte[] pdf)
    {
        _fileService.ResetFilePath(fileName);
        string path = _fileService.GetFullPath(fileName);
        File.WriteAllBytes(path, pdf);

        _navigationService
            .HavingParameter(x => x
            .SetViewGoBack(typeof(PriceTagView))
            .SetPassObject(path))
            .Navigate<ReportWebView>();
    }

    private void AddRow() => PriceTagCollection.Add(new PriceTagBind { RowId = Guid.NewGuid() });

    private void DeleteRow(PriceTagBind priceTag)
    {
        if (priceTag is not null)
        {
            PriceTagCollection.Remove(priceTag);
        }
    }

    /// <summary>
    /// Keeps the rows that hold a product as one list in the local store and empties the grid.
    /// </summary>
    private void StorePriceTags()
    {
        List<PriceTagBind> priceTags = [.. PriceTagCollection.Where(x => !string.IsNullOrEmpty(x.Name))];
        if (priceTags.Count == 0) return;

        _priceTagRepository.Insert(new PriceTagStore
        {
            Id = Guid.NewGuid(),
            TenantId = _variableService.CompanyRTO.Id,
            ShopId = _variableService.ShopRTO.Id,
            UserId = _variableService.UserRTO.Id,
            StoreDate = DateTime.Now,
            UserName = _variableService.UserRTO.FullName,
            CompanyName = _variableService.CompanyRTO.Name,
            ShopName = _variableService.ShopRTO.Name,
            JsonModel = JsonSerializer.Serialize(priceTags)
        });

        PriceTagCollection.Clear();
        AddRow();
    }

    /// <summary>
    /// Lists the kept lists of this company and shop in the view's popup.
    /// </summary>
    private void FollowPriceTags()
    {
        PriceTagStoreCollection.Clear();
        PriceTagStoreCollection.AddRange(_priceTagRepository.GetAll()
            .Where(x => x.TenantId == _variableService.CompanyRTO.Id && x.ShopId == _variableService.ShopRTO.Id)
            .Select(x => new PriceTagStoreBind
            {
                Id = x.Id,
                TenantId = x.TenantId,
                ShopId = x.ShopId,
                UserId = x.UserId,
                StoreDate = x.StoreDate,
                UserName = x.UserName,
                CompanyName = x.CompanyName,
                ShopName = x.ShopName,
                JsonModel = x.JsonModel
            }));
        IsOpenPopup = true;
    }

    /// <summary>
    /// Puts a kept list back into the grid and removes it from the store; rows already in the grid
    /// are kept first, so none are lost.
    /// </summary>
    private void TakeUpPriceTags(PriceTagStoreBind priceTagStore)
    {
        if (priceTagStore is null) return;
        IsOpenPopup = false;

        StorePriceTags();

        List<PriceTagBind> priceTags = JsonSerializer.Deserialize<List<PriceTagBind>>(priceTagStore.JsonModel) ?? [];
        PriceTagCollection.Clear();
        PriceTagCollection.AddRange(priceTags);
        AddRow();

        _priceTagRepository.Delete(priceTagStore.Id);
    }

    /// <summary>
    /// Fills the row with this RowId from the product of the code: the sale price is shown in the
    /// session's currency, so a product priced in another currency is refused.
    /// </summary>
    private async Task<bool> GetProductByCode(string code, Guid rowId)
    {
        if (string.IsNullOrEmpty(code)) return false;
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return false;
        }

        _cancelTokenSource = new CancellationTokenSource();
        _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
        try
        {
            IsBusy = true;
            string path = $"{_prefix}{_version}{_products}{_rpt}{_code}/{code.ToUpper().ToUrlEncodeClient()}";
            var product = await _apiService.GetEntityAsync<ProductRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (product == null)
            {
                _statusNotifyService.ShowError(Lang.RecordNotFound);
                return false;
            }

            var money = _variableService.MoneyRTO;
            if (product.MoneyId != money.Id)
            {
                _statusNotifyService.ShowError(Lang.ProductCurrencyIsInvalid);
                return false;
            }

            var priceTag = PriceTagCollection.FirstOrDefault(x => x.RowId == rowId);
            if (priceTag == null) return false;

            priceTag.Code = product.Code;
            priceTag.Name = product.Name;
            priceTag.MoneySymbol = money.Symbol;
            priceTag.DecimalPlaces = money.DecimalPlaces;
            priceTag.SalePrice = Math.Round(product.SalePrice, money.DecimalPlaces);
            priceTag.Quantity = 1;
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

    /*** CellEditUtility ***/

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

    /// <summary>
    /// Enter in the code cell looks the product up and goes to its quantity; Enter in the quantity
    /// goes to the next row's code, adding a row after the last.
    /// </summary>
    public async void DG_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter || !_isCellEditing) return;
        if (sender is not DataGrid dataGrid || dataGrid.CurrentItem is not PriceTagBind priceTag) return;
        e.Handled = true;
        dataGrid.CommitEdit();

        switch (_columnIndex)
        {
            case CodeColumn:
                if (!await GetProductByCode(priceTag.Code?.Trim(), priceTag.RowId)) break;
                // The row is found again by its RowId, as rows may have moved during the lookup.
                var row = FilterDGbyItemId?.Invoke(priceTag.RowId);
                if (row != null)
                {
                    SelectDgCell?.Invoke(row.GetIndex(), QuantityColumn);
                }
                break;

            case QuantityColumn:
                if (_rowIndex >= PriceTagCollection.Count - 1)
                {
                    AddRow();
                }
                SelectDgCell?.Invoke(_rowIndex + 1, CodeColumn);
                break;
        }
    }

    public override void OnNavigateToAsync(object? parameter)
    {
        base.OnNavigateToAsync(parameter);
        _topBarService.SetPageTitle(PageTitle);
    }

    #endregion
}
