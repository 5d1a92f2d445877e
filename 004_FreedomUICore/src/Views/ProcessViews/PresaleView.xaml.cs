/*
 * Wires the presale grid to a SaleOrderViewModel taken from the service provider. The view model
 * handles the grid's edit and key events, gets a free-cell selection command built on the grid,
 * and is told the current cell position each time it changes.
 */
using System.Windows;
using System.Windows.Controls;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.Commands;
using Freedom.UICore.Models.GeneralPurpose;
using Freedom.UICore.ViewModels.ProcessViews;
using Microsoft.Extensions.DependencyInjection;
using MessageBox = System.Windows.MessageBox;

namespace Freedom.UICore.Views.ProcessViews;

/// <summary> 
/// Interaction logic for PreSaleView.xaml 
/// </summary> 
public partial class PreSaleView : UserControl, IView<SaleOrderViewModel>
{
    #region Properties

    public SaleOrderViewModel ViewModel { get; set; }

    #endregion

    #region Constructor

    public PreSaleView()
    {

        InitializeComponent();
        // This runs after InitializeComponent because the hookups below need PreSaleGrid and
        // InfoBarTopContentControl to exist.
        ViewModel = AppEssential.ServiceProvider.GetRequiredService<SaleOrderViewModel>();
        DataContext = ViewModel;
        PreSaleGrid.BeginningEdit += ViewModel.DataGrid_BeginningEdit;
        PreSaleGrid.CellEditEnding += ViewModel.DataGrid_CellEditEnding;
        PreSaleGrid.PreviewKeyDown += ViewModel.DataGrid_PreviewKeyDown;
        PreSaleGrid.CurrentCellChanged += DataGrid_CurrentCellChanged;
        ViewModel.SelectFreeCellCommand = new SelectFreeCellCommand(PreSaleGrid);
        ViewModel.InfoBarTopContentControl = InfoBarTopContentControl;
    }

    #endregion Constructor

    #region Events

    private void DataGrid_CurrentCellChanged(object sender, EventArgs e)
    {
        if (sender is DataGrid dataGrid)
        {
            var current = dataGrid.CurrentCell;
            var index = dataGrid.Items.IndexOf(current.Item);
            var indexColumn = dataGrid.Columns.IndexOf(current.Column);

            // Row and column are zero-based positions within the grid's items and columns. For
            // example, the third row's first column gives CellInfo(2, 0).
            ViewModel.CellInfo = new CellInfo(index, indexColumn);
        }
    }

    #endregion Events
}
