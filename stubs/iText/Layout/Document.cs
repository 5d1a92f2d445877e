/*
 * Stand-in for iText 7's layout Document over a PdfDocument: A4 unless told, 36-point margins. SetMargins takes
 * iText's order (top, right, bottom, left) and, called before the first Add, applies from page 1 on. Close may be
 * called more than once.
 */
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout.Element;

namespace iText.Layout;

public class Document
{
    private readonly PdfDocument _pdfDocument;

    public Document(PdfDocument pdfDoc) : this(pdfDoc, PageSize.A4) { }

    public Document(PdfDocument pdfDoc, PageSize pageSize)
    {
        _pdfDocument = pdfDoc;
        pdfDoc.Start(pageSize);
    }

    public PdfDocument GetPdfDocument() => _pdfDocument;

    public float GetLeftMargin() => _pdfDocument.Target.LeftMargin;

    public float GetRightMargin() => _pdfDocument.Target.RightMargin;

    public void SetMargins(float topMargin, float rightMargin, float bottomMargin, float leftMargin)
    {
        _pdfDocument.Target.SetMargins(leftMargin, rightMargin, topMargin, bottomMargin);
    }

    public Document Add(IBlockElement element)
    {
        _pdfDocument.EnsureOpen();
        _pdfDocument.Target.Add(element.ToTarget(null, null));
        return this;
    }

    public void Close() => _pdfDocument.Close();
}
