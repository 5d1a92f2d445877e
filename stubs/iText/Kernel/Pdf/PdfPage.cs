/*
 * Stand-in for iText 7's PdfPage: the page being finished, its number and size, and iTextSharp's direct content of
 * that page for a Canvas to draw on.
 */
using iText.Kernel.Geom;
using iTextSharp.text.pdf;

namespace iText.Kernel.Pdf;

public class PdfPage
{
    internal PdfContentByte Content { get; }
    private readonly Rectangle _pageSize;
    internal int Number { get; }

    internal PdfPage(PdfContentByte content, Rectangle pageSize, int number)
    {
        Content = content;
        _pageSize = pageSize;
        Number = number;
    }

    public Rectangle GetPageSize() => _pageSize;
}
