using Freedom.Frontend.Models.Bindable;
using Freedom.UICore.BaseClass;
using System.Windows.Controls;
using System.Windows.Input;

namespace Freedom.UICore.Commands;

/// <summary>
/// Puts the focus on column 0 of the grid's first row that is not yet populated, so the next
/// product can be entered there.
/// </summary>
public class SelectFreeCellCommand : ICommand
{
    private readonly DataGrid _dataGrid;

    public SelectFreeCellCommand(DataGrid dataGrid)
    {
        _dataGrid = dataGrid;
    }

    public event EventHandler? CanExecuteChanged;

    public bool CanExecute(object? parameter) => true;

    public async void Execute(object? parameter)
    {
        // The wait gives the grid time to generate its rows before cells are looked up.
        await Task.Delay(300);

        _dataGrid.Focus();

        var freeItem = _dataGrid.Items.OfType<SaleItemBind>().FirstOrDefault(x => !x.IsPopulate);
        if (freeItem == null)
        {
            return;
        }

        var cell = DataGridHelper.GetCell(_dataGrid, freeItem, 0);
        if (cell != null)
        {
            cell.Focus();
            _dataGrid.SelectedCells.Clear();
            _dataGrid.SelectedCells.Add(new DataGridCellInfo(cell));
            (_dataGrid.ItemContainerGenerator.ContainerFromItem(freeItem) as DataGridRow)?.BringIntoView();
        }
    }
}
