/*
 * Resolves the sale-price view model, binds the view to it, and routes the price grid's edit and
 * key events to it. In the other direction, the view model raises SelectDgCell with row and column
 * indices, and the view selects that cell.
 */
using Freedom.UICore.BaseClass;
using Freedom.UICore.Commands;
using Freedom.UICore.Helper;
using Freedom.UICore.ViewModels.ProcessViews;
using Microsoft.Extensions.DependencyInjection;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    public partial class SalePriceView : IView<SalePriceViewModel>
    {
        public SalePriceViewModel ViewModel { get; set; }
        public SalePriceView()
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
        /// Handler for SelectDgCell, which passes the indices unchanged to DataGridHelper for the
        /// price grid.
        /// </summary>
        private void SelectCell(int rowIndex, int colIndex)
        {
            DataGridHelper.SelectCellByIndex(_priceGrid, rowIndex, colIndex);
        }
    }
}
