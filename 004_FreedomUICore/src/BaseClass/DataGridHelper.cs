using System.Windows.Controls;

namespace Freedom.UICore.BaseClass;

/// <summary>
/// Finds and selects cells of a DataGrid by position.
/// </summary>
public static class DataGridHelper
{
    /// <summary>
    /// Returns the cell of the item's row in the given column, bringing the row into view first so
    /// that its container exists; null when the row or cell has not been generated.
    /// </summary>
    public static DataGridCell? GetCell(DataGrid dataGrid, object item, int columnIndex)
    {
        var column = dataGrid.Columns[columnIndex];
        dataGrid.ScrollIntoView(item, column);
        dataGrid.UpdateLayout();
        return column.GetCellContent(item)?.Parent as DataGridCell;
    }

    /// <summary>
    /// Makes the cell at the given row and column the current, selected and focused cell.
    /// Positions outside the grid are ignored.
    /// </summary>
    public static void SelectCellByIndex(DataGrid dataGrid, int rowIndex, int columnIndex)
    {
        if (rowIndex < 0 || rowIndex >= dataGrid.Items.Count || columnIndex < 0 || columnIndex >= dataGrid.Columns.Count)
        {
            return;
        }

        var cell = GetCell(dataGrid, dataGrid.Items[rowIndex], columnIndex);
        if (cell == null)
        {
            return;
        }

        var cellInfo = new DataGridCellInfo(cell);
        dataGrid.SelectedCells.Clear();
        dataGrid.SelectedCells.Add(cellInfo);
        dataGrid.CurrentCell = cellInfo;
        cell.Focus();
    }
}
