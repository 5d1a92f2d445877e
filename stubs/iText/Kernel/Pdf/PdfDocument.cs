/*
 * Stand-in for iText 7's PdfDocument. It owns the iTextSharp.LGPLv2.Core document and writer that do the real work:
 * they are made when a layout Document is put on it (which fixes the page size) and opened only when the first
 * element is added or the document is closed, so margins set before any content apply to page 1. END_PAGE handlers
 * run from iTextSharp's OnEndPage, in the order they were added.
 */
using iText.Kernel.Geom;
using iTextSharp.text.pdf;

namespace iText.Kernel.Pdf;

public class PdfDocument : IDisposable
{
    private readonly PdfWriter _writer;
    private readonly List<IEventHandler> _endPageHandlers = [];
    private PageSize _pageSize = PageSize.A4;
    private bool _closed;

    internal iTextSharp.text.Document Target { get; private set; }
    internal iTextSharp.text.pdf.PdfWriter TargetWriter { get; private set; }

    public PdfDocument(PdfWriter writer)
    {
        _writer = writer;
    }

    public void AddEventHandler(string type, IEventHandler handler)
    {
        if (type == PdfDocumentEvent.END_PAGE) _endPageHandlers.Add(handler);
    }

    public PageSize GetDefaultPageSize() => _pageSize;

    public int GetPageNumber(PdfPage page) => page.Number;

    internal void Start(PageSize pageSize)
    {
        _pageSize = pageSize;
        // iText's default margins are 36 points on every side.
        Target = new iTextSharp.text.Document(pageSize.Target, 36, 36, 36, 36);
        TargetWriter = iTextSharp.text.pdf.PdfWriter.GetInstance(Target, _writer.Output);
        TargetWriter.PageEvent = new EndPageForwarder(this);
    }

    internal void EnsureOpen()
    {
        if (!Target.IsOpen()) Target.Open();
    }

    internal void Close()
    {
        if (_closed) return;
        _closed = true;
        if (Target is null)
        {
            _writer.Dispose();
            return;
        }
        EnsureOpen();
        // A document with nothing in it still gets its one (empty) page, as in iText, instead of iTextSharp's
        // "The document has no pages".
        TargetWriter.PageEmpty = false;
        Target.Close();
    }

    public void Dispose() => Close();

    private sealed class EndPageForwarder(PdfDocument owner) : PdfPageEventHelper
    {
        public override void OnEndPage(iTextSharp.text.pdf.PdfWriter writer, iTextSharp.text.Document document)
        {
            var page = new PdfPage(writer.DirectContent, new Rectangle(document.PageSize), writer.PageNumber);
            foreach (var handler in owner._endPageHandlers)
                handler.HandleEvent(new PdfDocumentEvent(owner, page));
        }
    }
}
