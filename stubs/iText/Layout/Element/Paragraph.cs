/*
 * Stand-in for iText 7's Paragraph: a run of text in Helvetica. Its font size is its own, else its cell's, else 12;
 * its alignment is its cell's. Paragraph margins and paddings change nothing here: a cell's padding and a table's
 * rows do the spacing.
 */
using iText.Kernel.Font;
using iText.Layout.Properties;

namespace iText.Layout.Element;

public class Paragraph : IBlockElement
{
    private readonly string _text;
    private float? _fontSize;

    public Paragraph(string text)
    {
        _text = text;
    }

    public Paragraph SetMarginTop(float value) => this;

    public Paragraph SetMarginBottom(float value) => this;

    public Paragraph SetPaddingTop(float value) => this;

    public Paragraph SetPaddingBottom(float value) => this;

    public Paragraph SetFontSize(float fontSize)
    {
        _fontSize = fontSize;
        return this;
    }

    internal iTextSharp.text.Paragraph ToTarget(float? fontSize, TextAlignment? alignment)
    {
        var font = new iTextSharp.text.Font(PdfFontFactory.Default.Target, _fontSize ?? fontSize ?? 12);
        var paragraph = new iTextSharp.text.Paragraph(_text ?? "", font)
        {
            Alignment = alignment switch
            {
                TextAlignment.CENTER => iTextSharp.text.Element.ALIGN_CENTER,
                TextAlignment.RIGHT => iTextSharp.text.Element.ALIGN_RIGHT,
                _ => iTextSharp.text.Element.ALIGN_LEFT,
            },
        };
        // iText's default line height is 1.35 times the font size.
        paragraph.SetLeading(0, 1.35f);
        return paragraph;
    }

    iTextSharp.text.IElement IBlockElement.ToTarget(float? fontSize, TextAlignment? alignment) => ToTarget(fontSize, alignment);
}
