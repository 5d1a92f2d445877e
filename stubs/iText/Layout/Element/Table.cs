/*
 * Stand-in for iText 7's Table, built into an iTextSharp PdfPTable when it is added to a Document, a Cell or a
 * Canvas. Cells flow left to right, row by row, around cells that span rows, as in iText. Header cells go first and
 * repeat on every page (HeaderRows); SkipFirstHeader(false) keeps them on the first page too. Two differences of
 * iTextSharp are evened out here: a row that no cell starts in (covered wholly by cells spanning rows from above, or
 * past the last row) is dropped from those cells' row spans, as iText would give it no height while iTextSharp fails
 * on it; and an unfinished last row is completed with empty, borderless space instead of being left out. Table borders, margins
 * and border collapsing change nothing: the cells draw their own borders. Large-table mode is ignored, because the
 * whole table is built when it is added.
 */
using iText.Layout.Borders;
using iText.Layout.Properties;
using iTextSharp.text.pdf;

namespace iText.Layout.Element;

public class Table : IBlockElement
{
    private readonly float[] _widths;
    private readonly List<Cell> _headerCells = [];
    private readonly List<Cell> _cells = [];
    private bool _fullWidth;
    private bool _skipFirstHeader;

    public Table(int numColumns) : this(UnitValue.CreatePercentArray(numColumns)) { }

    public Table(UnitValue[] columnWidths)
    {
        _widths = [.. columnWidths.Select(w => w.Value)];
    }

    public Table(UnitValue[] columnWidths, bool largeTable) : this(columnWidths) { }

    public Table AddCell(Cell cell)
    {
        _cells.Add(cell);
        return this;
    }

    public Table AddHeaderCell(Cell cell)
    {
        _headerCells.Add(cell);
        return this;
    }

    public Table UseAllAvailableWidth()
    {
        _fullWidth = true;
        return this;
    }

    public Table SetSkipFirstHeader(bool skipFirstHeader)
    {
        _skipFirstHeader = skipFirstHeader;
        return this;
    }

    public Table SetBorder(Border border) => this;

    public Table SetMargins(float marginTop, float marginRight, float marginBottom, float marginLeft) => this;

    public Table SetBorderCollapse(BorderCollapsePropertyValue collapsePropertyValue) => this;

    /// <summary>
    /// Height of the whole table laid out at the given width. It stands for iText's renderer layout pass, which the
    /// page header handlers use to keep room for a table drawn at END_PAGE.
    /// </summary>
    public float MeasureHeight(float width)
    {
        var table = ToTarget();
        table.TotalWidth = width;
        table.LockedWidth = true;
        return table.TotalHeight;
    }

    internal PdfPTable ToTarget()
    {
        List<Cell> cells = [.. _headerCells, .. _cells];
        int columns = _widths.Length;
        var startRow = new int[cells.Count];
        var taken = new List<bool[]>();
        int row = 0, column = 0;
        for (int i = 0; i < cells.Count; i++)
        {
            while (column >= columns || (row < taken.Count && taken[row][column]))
            {
                if (++column >= columns)
                {
                    row++;
                    column = 0;
                }
            }
            int colspan = Math.Min(cells[i].Colspan, columns - column);
            startRow[i] = row;
            for (int r = row; r < row + cells[i].Rowspan; r++)
            {
                while (taken.Count <= r) taken.Add(new bool[columns]);
                for (int c = column; c < column + colspan; c++) taken[r][c] = true;
            }
            column += colspan;
        }
        var rowsWithCells = new HashSet<int>(startRow);

        var table = new PdfPTable(_widths)
        {
            HeaderRows = new HashSet<int>(startRow.Take(_headerCells.Count)).Count,
            SkipFirstHeader = _skipFirstHeader,
        };
        if (_fullWidth) table.WidthPercentage = 100;
        for (int i = 0; i < cells.Count; i++)
        {
            int rowspan = Enumerable.Range(startRow[i], cells[i].Rowspan).Count(rowsWithCells.Contains);
            table.AddCell(cells[i].ToTarget(rowspan));
        }
        table.DefaultCell.Border = iTextSharp.text.Rectangle.NO_BORDER;
        table.CompleteRow();
        return table;
    }

    iTextSharp.text.IElement IBlockElement.ToTarget(float? fontSize, TextAlignment? alignment) => ToTarget();
}
