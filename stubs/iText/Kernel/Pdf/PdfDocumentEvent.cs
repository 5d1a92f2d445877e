/*
 * Stand-in for iText 7's PdfDocumentEvent: the END_PAGE event with the page that is being finished. Only END_PAGE is
 * raised (iTextSharp's OnEndPage), for every page including the last one.
 */
namespace iText.Kernel.Pdf;

public class PdfDocumentEvent
{
    public const string END_PAGE = "EndPdfPage";

    private readonly PdfDocument _document;
    private readonly PdfPage _page;

    internal PdfDocumentEvent(PdfDocument document, PdfPage page)
    {
        _document = document;
        _page = page;
    }

    public PdfDocument GetDocument() => _document;

    public PdfPage GetPage() => _page;
}
