/*
 * Stand-in for iText 7's PdfFontFactory: CreateFont by standard font name ("Times-Roman", "Helvetica", ...). Text
 * that names no font is set in Helvetica, iText's default.
 */
using iTextSharp.text.pdf;

namespace iText.Kernel.Font;

public static class PdfFontFactory
{
    internal static readonly PdfFont Default = CreateFont(BaseFont.HELVETICA);

    public static PdfFont CreateFont(string fontProgram)
    {
        return new PdfFont(BaseFont.CreateFont(fontProgram, BaseFont.CP1252, BaseFont.NOT_EMBEDDED));
    }
}
