/*
 * END_PAGE handler that writes the footer of every page inside the bottom margin: the report's author and title on
 * the left and the page number on the right.
 */
using Freedom.Report.BaseReport;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace Freedom.Report.PdfHelpers;

public class TextFooterEventHandler : IEventHandler
{
    private readonly Document _doc;

    public TextFooterEventHandler(Document doc)
    {
        _doc = doc;
    }

    public void HandleEvent(PdfDocumentEvent docEvent)
    {
        PdfPage page = docEvent.GetPage();
        Rectangle pageSize = page.GetPageSize();
        int pageNumber = docEvent.GetDocument().GetPageNumber(page);
        float y = pageSize.GetBottom() + 25;
        new Canvas(page, pageSize)
            .ShowTextAligned(new Paragraph($"{BasePdfReports.AuthorPdf} - {BasePdfReports.TitlePdf}").SetFontSize(BasePdfReports.FontSize7),
                pageSize.GetLeft() + _doc.GetLeftMargin(), y, TextAlignment.LEFT)
            .ShowTextAligned(new Paragraph($"{pageNumber}").SetFontSize(BasePdfReports.FontSize7),
                pageSize.GetRight() - _doc.GetRightMargin(), y, TextAlignment.RIGHT);
    }
}
