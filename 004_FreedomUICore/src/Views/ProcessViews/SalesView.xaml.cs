/*
 * Resolves the sales view model from the service provider, binds the view to it, hands it the top
 * info-bar control and a cell-selection command over the grid, and routes the grid's edit and key
 * events to the view model's handlers. Each current-cell change is turned into a row and column
 * position stored on the view model.
 */
using Freedom.UICore.BaseClass;
using Freedom.UICore.Commands;
using Freedom.UICore.Models.GeneralPurpose;
using Freedom.UICore.ViewModels.ProcessViews;
using Microsoft.Extensions.DependencyInjection;
using System;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for SalesView.xaml
    /// </summary>
    public partial class SalesView : IView<SalesViewModel>
    {
        public SalesViewModel ViewModel { get; set; }
        public SalesView()
        {
            // Must precede every later line, since SaleGrid and InfoBarTopContentControl exist
            // only after it runs.
            InitializeComponent();
            ViewModel = AppEssential.ServiceProvider.GetRequiredService<SalesViewModel>();
            DataContext = ViewModel;
            ViewModel.InfoBarTopContentControl = InfoBarTopContentControl;
            SaleGrid.BeginningEdit += ViewModel.DataGrid_BeginningEdit;
            SaleGrid.CellEditEnding += ViewModel.DataGrid_CellEditEnding;
            SaleGrid.PreviewKeyDown += ViewModel.DataGrid_PreviewKeyDown;
            SaleGrid.CurrentCellChanged += DataGrid_CurrentCellChanged;
            ViewModel.SelectFreecellCommand = new SelectFreeCellCommand(SaleGrid);
        }

        /// <summary>
        /// Row comes from the item's position in Items and column from the column's position in
        /// Columns; either is -1 when not found, for example when no cell is current.
        /// </summary>
        private void DataGrid_CurrentCellChanged(object? sender, EventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid is not null)
            {
                var cellinfo = dataGrid.CurrentCell;
                var ri = dataGrid.Items.IndexOf(cellinfo.Item);
                var ci = dataGrid.Columns.IndexOf(cellinfo.Column);
                ViewModel.CellInfo = new CellInfo(ri, ci);
            }
        }
    }
}
