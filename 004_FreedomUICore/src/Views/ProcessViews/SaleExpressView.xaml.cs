/*
 * Resolves the express-sale view model from the application's service provider, binds the view to
 * it, hands it two content controls and a cell-selection command built over the sale grid, and
 * routes the grid's edit and key events to the view model's handlers.
 */
using Freedom.UICore.Models.GeneralPurpose;
using System.Windows;
using System.Windows.Controls;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Commands;
using Freedom.UICore.ViewModels.ProcessViews;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.UICore.Views.ProcessViews
{
    public partial class SaleExpressView: IView<SaleExpressViewModel>
    {
        public SaleExpressViewModel ViewModel { get; set; }
        public SaleExpressView()
        {
            // Must come first, because the named controls used below are created here and are null
            // before it.
            InitializeComponent();
            ViewModel = AppEssential.ServiceProvider.GetRequiredService<SaleExpressViewModel>();
            DataContext = ViewModel;
            ViewModel.InfoBarContentControl = SaleExpressBarContentControl;
            ViewModel.InfoBarTopContentControl = InfoBarTopContentControl;
            SaleGrid.BeginningEdit += ViewModel.DataGrid_BeginningEdit;
            SaleGrid.CellEditEnding += ViewModel.DataGrid_CellEditEnding;
            SaleGrid.PreviewKeyDown += ViewModel.DataGrid_PreviewKeyDown;
            ViewModel.SelectFreecellCommand = new SelectFreeCellCommand(SaleGrid);
        }
    }
}
