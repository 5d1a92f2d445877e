/*
 * Stand-in for iText 7's PdfFont: one of the standard 14 fonts as an iTextSharp BaseFont (Cp1252, not embedded).
 */
using iTextSharp.text.pdf;

namespace iText.Kernel.Font;

public class PdfFont
{
    internal BaseFont Target { get; }

    internal PdfFont(BaseFont target)
    {
        Target = target;
    }
}
