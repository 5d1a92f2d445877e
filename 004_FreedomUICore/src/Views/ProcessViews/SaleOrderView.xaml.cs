/*
 * Resolves the sale-order view model from the service provider, binds the view to it, and routes
 * the grid's edit and key events to its handlers. The view also follows the grid's current cell
 * itself and stores its row and column position on the view model.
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
    public partial class SaleOrderView : IView<SaleOrderViewModel>
    {
        public SaleOrderViewModel ViewModel { get; set; }
        public SaleOrderView()
        {
            InitializeComponent();
            // GetRequiredService throws if the view model is not registered, so the view cannot be
            // built without it.
            ViewModel = AppEssential.ServiceProvider.GetRequiredService<SaleOrderViewModel>();
            DataContext = ViewModel;
            SaleOrderGrid.BeginningEdit += ViewModel.DataGrid_BeginningEdit;
            SaleOrderGrid.CellEditEnding += ViewModel.DataGrid_CellEditEnding;
            SaleOrderGrid.PreviewKeyDown += ViewModel.DataGrid_PreviewKeyDown;
            SaleOrderGrid.CurrentCellChanged += DataGrid_CurrentCellChanged;
            ViewModel.SelectFreeCellCommand = new SelectFreeCellCommand(SaleOrderGrid);
            ViewModel.InfoBarTopContentControl = InfoBarTopContentControl;
        }
        private void DataGrid_CurrentCellChanged(object sender, EventArgs e)
        {
            var dataGrid = sender as DataGrid;
            if (dataGrid != null)
            {
                var cellinfo = dataGrid.CurrentCell;
                // IndexOf gives -1 for an item or column the grid does not hold, so CellInfo may
                // carry -1 indices.
                var ri = dataGrid.Items.IndexOf(cellinfo.Item);
                var ci = dataGrid.Columns.IndexOf(cellinfo.Column);
                ViewModel.CellInfo = new CellInfo(ri, ci);
            }
        }
    }
}
