/*
 * Stand-in for iText 7's event handler interface. It lives in iText.Kernel.Pdf because the reports import only that
 * namespace for their page events.
 */
namespace iText.Kernel.Pdf;

public interface IEventHandler
{
    void HandleEvent(PdfDocumentEvent docEvent);
}
