/*
 * Stand-in for iText 7's PdfWriter (iText 7 is not served here): it only holds the output stream, a file it creates
 * or a stream it is given; the PdfDocument on top of it hands the writing to iTextSharp.LGPLv2.Core.
 */
namespace iText.Kernel.Pdf;

public class PdfWriter : IDisposable
{
    internal Stream Output { get; }

    public PdfWriter(string filename) : this(new FileStream(filename, FileMode.Create, FileAccess.Write)) { }

    public PdfWriter(Stream stream)
    {
        Output = stream;
    }

    // Closing the document closes the stream; disposing the writer afterwards does nothing more, and a MemoryStream
    // still gives its bytes after that.
    public void Dispose() => Output.Dispose();
}
