/*
 * Stand-in for iText 7's layout Canvas over one page, for page event handlers: Add draws a table across the width of
 * the canvas area from its top down; ShowTextAligned writes one line of text with its baseline at (x, y).
 */
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace iText.Layout;

public class Canvas
{
    private readonly PdfPage _page;
    private readonly Rectangle _rootArea;

    public Canvas(PdfPage page, Rectangle rootArea)
    {
        _page = page;
        _rootArea = rootArea;
    }

    public Canvas Add(Table table)
    {
        var target = table.ToTarget();
        target.TotalWidth = _rootArea.GetWidth();
        target.LockedWidth = true;
        target.WriteSelectedRows(0, -1, _rootArea.GetLeft(), _rootArea.GetTop(), _page.Content);
        return this;
    }

    public Canvas ShowTextAligned(Paragraph paragraph, float x, float y, TextAlignment textAlign)
    {
        var line = paragraph.ToTarget(null, null);
        int alignment = textAlign switch
        {
            TextAlignment.CENTER => iTextSharp.text.Element.ALIGN_CENTER,
            TextAlignment.RIGHT => iTextSharp.text.Element.ALIGN_RIGHT,
            _ => iTextSharp.text.Element.ALIGN_LEFT,
        };
        iTextSharp.text.pdf.ColumnText.ShowTextAligned(_page.Content, alignment, line, x, y, 0);
        return this;
    }
}
