/*
 * END_PAGE handler that draws a report's header table at the top of every page, across the width between the
 * document's left and right margins, 10 points below the top edge. The reports set their top margin to
 * GetTableHeight() + 20, so the body starts 10 points under the header.
 */
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;

namespace Freedom.Report.PdfHelpers;

public class TableHeaderEventHandler : IEventHandler
{
    private readonly Document _doc;
    private readonly Table _table;

    public TableHeaderEventHandler(Document doc, Table table)
    {
        _doc = doc;
        _table = table;
    }

    public void HandleEvent(PdfDocumentEvent docEvent)
    {
        PdfPage page = docEvent.GetPage();
        Rectangle pageSize = page.GetPageSize();
        float height = GetTableHeight();
        Rectangle area = new(pageSize.GetLeft() + _doc.GetLeftMargin(), pageSize.GetTop() - 10 - height,
            pageSize.GetWidth() - _doc.GetLeftMargin() - _doc.GetRightMargin(), height);
        new Canvas(page, area).Add(_table);
    }

    public float GetTableHeight()
    {
        PageSize pageSize = _doc.GetPdfDocument().GetDefaultPageSize();
        return _table.MeasureHeight(pageSize.GetWidth() - _doc.GetLeftMargin() - _doc.GetRightMargin());
    }
}
