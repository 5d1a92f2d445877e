/*
 * Binds the price change grid to a SalePriceViewModel from the service provider and forwards the
 * grid's edit and key events to that view model. The view model selects a cell by index by raising
 * SelectDgCell.
 */
using System.Windows.Controls;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.ViewModels.ProcessViews;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.UICore.Views.ProcessViews;

/// <summary> 
/// Interaction logic for PriceChangeView.xaml 
/// </summary> 

public partial class PriceChangeView : UserControl, IView<SalePriceViewModel>
{
    public PriceChangeView()
    {
        InitializeComponent();

        ViewModel = AppEssential.ServiceProvider.GetRequiredService<SalePriceViewModel>();
        DataContext = ViewModel;

        ViewModel.SelectDgCell += SelectCell;

        _priceGrid.BeginningEdit += ViewModel.BeginningEdit;
        _priceGrid.CellEditEnding += ViewModel.CellEditEnding;
        _priceGrid.PreviewKeyDown += ViewModel.DG_PreviewKeyDown;
    }

    /// <summary>
    /// The view model calls this with row and column indices, and DataGridHelper does the selecting
    /// on _priceGrid.
    /// </summary>
    private void SelectCell(int rowIndex, int colIndex)
    {
        DataGridHelper.SelectCellByIndex(_priceGrid, rowIndex, colIndex);
    }

    #region Properties
    public SalePriceViewModel ViewModel { get; set; }
    #endregion
}
