using CommunityToolkit.Mvvm.Input;
using Freedom.Core.Selector;
using Freedom.Frontend.FontIcons;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using System.Collections.ObjectModel;
using System.Windows.Controls;
using System.Windows.Input;

namespace Freedom.UICore.ViewModels.ProcessViews;

/// <summary>
/// Sale prices: products entered by code show their cost and current sale price, the new sale price
/// is typed in the grid, and saving sends each changed product with it.
/// </summary>
public class SalePriceViewModel : BaseViewModel
{
    #region Endpoints
    private readonly string _products = "/products";
    private readonly string _rpt = "/rpt";
    private readonly string _code = "/code";
    #endregion

    #region Grid columns
    private const int CodeColumn = 0;
    private const int NewSalePriceColumn = 4;
    #endregion

    #region Fields
    private bool _isCellEditing;
    private int _columnIndex = -1;
    private int _rowIndex = -1;
    private ObservableCollection<SalePriceItemBind> _salePriceCollection;
    #endregion

    #region Ctor.
    public SalePriceViewModel()
    {
        PageTitle = new(Lang.ModifyProductPrice, MaterialDesignIcons.TagTextOutline);

        SaveCommand = new RelayCommand(Save);
        AddRowCommand = new RelayCommand(AddRow);
        DeleteRowCommand = new RelayCommand<SalePriceItemBind>(DeleteRow);

        SalePriceCollection = [];
        AddRow();
    }
    #endregion

    #region Events
    /// <summary>Asks the view to select the cell at a row and column index.</summary>
    public event Action<int, int>? SelectDgCell;
    #endregion

    #region Public ICommands
    public ICommand SaveCommand { get; private set; }
    public ICommand AddRowCommand { get; private set; }
    public ICommand DeleteRowCommand { get; private set; }
    #endregion

    #region Public Properties
    public ObservableCollection<SalePriceItemBind> SalePriceCollection
    {
        get => _salePriceCollection;
        set => SetProperty(ref _salePriceCollection, value);
    }
    #endregion

    #region Methods

    private void AddRow() => SalePriceCollection.Add(new SalePriceItemBind());

    private void DeleteRow(SalePriceItemBind item)
    {
        if (item is not null)
        {
            SalePriceCollection.Remove(item);
        }
    }

    /// <summary>
    /// Sends, one by one, each product whose new sale price differs from its current one, as the
    /// product screen saves a product (PUT products), and names the codes that were saved. A
    /// refused product keeps its row unchanged.
    /// </summary>
    private async void Save()
    {
        List<SalePriceItemBind> changed = [.. SalePriceCollection.Where(x => x.Product != null && x.NewSalePrice != x.SalePrice)];
        if (changed.Count == 0)
        {
            _statusNotifyService.ShowWarning(Lang.NoRecordsRelected);
            return;
        }
        if (!_networkService.CheckIfInternet())
        {
            _statusNotifyService.ShowWarning(Lang.CheckInternetConnection);
            return;
        }

        List<string> saved = [];
        try
        {
            IsBusy = true;
            var path = $"{_prefix}{_version}{_products}";
            foreach (var item in changed)
            {
                var product = _mapper.Map<ProductBind>(item.Product);
                product.SalePrice = item.NewSalePrice;

                _cancelTokenSource = new CancellationTokenSource();
                _cancelTokenSource.CancelAfter(_findResourcesService.GetCancelTokenAfter());
                var success = await _apiService.PutAsync(path, ToProductDto(product, item.Product), _variableService.Token, _cancelTokenSource.Token);
                _cancelTokenSource.Dispose();

                if (success)
                {
                    item.Product.SalePrice = item.NewSalePrice;
                    item.SalePrice = item.NewSalePrice;
                    saved.Add(item.Code);
                }
            }
            IsBusy = false;

            if (saved.Count > 0)
            {
                _statusNotifyService.ShowSuccess($"{Lang.UpdateSuccessful}: {string.Join(", ", saved)}");
            }
        }
        catch (Exception ex)
        {
            IsBusy = false;
            _statusNotifyService.ShowError(ex.Message);
        }
    }

    /// <summary>
    /// The product as the product screen sends it: its stock, cost price and sale price each as a
    /// one-entry list, with the product's applies, drugs and ways of administration.
    /// </summary>
    private ProductDto ToProductDto(ProductBind p, ProductRPT ent)
    {
        var productDto = ExpressionProduct.ToProductDto(p);
        productDto.ProductApplies = ExpressionProduct.ToProductApplies(_mapper.Map<List<ApplyBind>>(ent.Applies), p.Id);
        productDto.ProductDrugs = ExpressionProduct.ToProductDrugs(_mapper.Map<List<DrugBind>>(ent.Drugs), p.Id);
        productDto.ProductWayAdmins = ExpressionProduct.ToProductWayAdmin(_mapper.Map<List<WayAdminBind>>(ent.WayAdmins), p.Id);
        productDto.Stocks = [new StockDto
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
        }];
        productDto.CostPrices = [new CostPriceDto
        {
            TenantId = p.TenantId,
            CostValue = p.CostPrice,
            Id = p.CostPriceId,
            MoneyId = p.MoneyId,
            ProductId = p.Id
        }];
        productDto.SalePrices = [new SalePriceDto
        {
            TenantId = p.TenantId,
            Installment = p.Installment,
            Level = p.PriceLevel,
            MoneyId = p.MoneyId,
            ProductId = p.Id,
            QuantityPrice = p.QuantityPrice,
            ValuePrice = p.SalePrice
        }];
        return productDto;
    }

    /// <summary>
    /// Fills the row from the product of its code (products/rpt/code/{code}); the new sale price
    /// starts at the current one.
    /// </summary>
    private async Task<bool> GetProductByCode(SalePriceItemBind item)
    {
        if (string.IsNullOrEmpty(item.Code)) return false;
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
            string path = $"{_prefix}{_version}{_products}{_rpt}{_code}/{item.Code.Trim().ToUpper().ToUrlEncodeClient()}";
            var product = await _apiService.GetEntityAsync<ProductRPT>(path, _variableService.Token, _cancelTokenSource.Token);
            IsBusy = false;

            if (product == null)
            {
                _statusNotifyService.ShowError(Lang.RecordNotFound);
                return false;
            }

            item.Product = product;
            item.Code = product.Code;
            item.Name = product.Name;
            item.CostPrice = product.CostPrice;
            item.SalePrice = product.SalePrice;
            item.NewSalePrice = product.SalePrice;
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
    /// Enter in the code cell looks the product up and goes to its new sale price; Enter in the new
    /// sale price goes to the next row's code, adding a row after the last.
    /// </summary>
    public async void DG_PreviewKeyDown(object sender, KeyEventArgs e)
    {
        if (e.Key != Key.Enter || !_isCellEditing) return;
        if (sender is not DataGrid dataGrid || dataGrid.CurrentItem is not SalePriceItemBind item) return;
        e.Handled = true;
        dataGrid.CommitEdit();

        switch (_columnIndex)
        {
            case CodeColumn:
                if (!await GetProductByCode(item)) break;
                SelectDgCell?.Invoke(SalePriceCollection.IndexOf(item), NewSalePriceColumn);
                break;

            case NewSalePriceColumn:
                if (_rowIndex >= SalePriceCollection.Count - 1)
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
