/*
 * Binds the purchase grid to a PurchaseViewModel from the service provider and forwards grid edit
 * and key events to it. The view model calls back through three events: select a cell by index,
 * move focus to the first unpopulated row, or get the row for an item id.
 */
using System.Windows;
using System.Windows.Controls;
using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using Freedom.UICore.ViewModels.ProcessViews;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.UICore.Views.ProcessViews;

/// <summary> 
/// Interaction logic for PurchaseView.xaml 
/// </summary> 
public partial class PurchaseView : UserControl, IView<PurchaseViewModel>
{

    #region Properties

    public PurchaseViewModel ViewModel { get; set; }

    #endregion


    #region Constructor

    public PurchaseView()
    {
        InitializeComponent();

        ViewModel = AppEssential.ServiceProvider.GetRequiredService<PurchaseViewModel>();

        DataContext = ViewModel;

        ViewModel.SelectDgCell += SelectCell;
        ViewModel.SelectDgFreeCell += SelectFreeCell;
        ViewModel.FilterDGbyItemId += FilterDGbyId;

        PurchaseGrid.BeginningEdit += ViewModel.BeginningEdit;
        PurchaseGrid.CellEditEnding += ViewModel.CellEditEnding;
        PurchaseGrid.PreviewKeyDown += ViewModel.DG_PreviewKeyDown;
    }

    #endregion

    #region Methods

    /// <summary>
    /// Because this is async void, the caller gets control back at the await. After 300 ms it
    /// focuses the grid and walks the items in order.
    /// </summary>
    private async void SelectFreeCell()
    {
        await Task.Delay(300);

        PurchaseGrid.Focus();

        foreach (var item in PurchaseGrid.Items)
        {
            var isFreeItem = item as PurchaseItemBind;

            // The first PurchaseItemBind with IsPopulate false gets focus and selection on its
            // column 0 cell, and its row is scrolled into view. Items of other types are skipped.
            if (isFreeItem != null && isFreeItem.IsPopulate == false)
            {
                try
                {
                    var cell = DataGridHelper.GetCell(PurchaseGrid, item, 0);

                    if (cell != null)
                    {
                        cell.Focus();
                        PurchaseGrid.SelectedCells.Clear();
                        PurchaseGrid.SelectedCells.Add(new DataGridCellInfo(cell));

                        var row = (DataGridRow)PurchaseGrid.ItemContainerGenerator.ContainerFromItem(item);
                        row?.BringIntoView();
                    }

                    // The search stops at the first unpopulated item, even when its cell was not
                    // found.
                    break;
                }
                catch (Exception ex)
                {
                    // Any exception is shown in a message box, and the search ends.
                    MessageBox.Show("SelectFreecell" + ex.Message);
                    break;
                }
            }

        }
    }
    private DataGridRow? FilterDGbyId(Guid itemId)
    {
        var rowItem = PurchaseGrid.Items.Cast<PurchaseItemBind>().FirstOrDefault(obj => obj.RowId == itemId);

        if (rowItem == null)
        {
            return null;
        }

        return PurchaseGrid.ItemContainerGenerator.ContainerFromItem(rowItem) as DataGridRow;
    }
    private void SelectCell(int rowIndex, int colIndex)
    {
        DataGridHelper.SelectCellByIndex(PurchaseGrid, rowIndex, colIndex);
    }

    #endregion
}
