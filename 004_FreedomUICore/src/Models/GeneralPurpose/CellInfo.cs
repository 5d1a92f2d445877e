namespace Freedom.UICore.Models.GeneralPurpose;

/// <summary>
/// Row and column position of a grid's current cell.
/// </summary>
public class CellInfo
{
    public CellInfo(int rowIndex, int columnIndex)
    {
        RowIndex = rowIndex;
        ColumnIndex = columnIndex;
    }

    public int RowIndex { get; }

    public int ColumnIndex { get; }
}
