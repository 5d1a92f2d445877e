/*
 * Stand-in for iText 7's Cell, built into an iTextSharp PdfPCell (composite mode, so paragraphs and nested tables go
 * in as elements). As in iText: spans below 1 count as 1, a cell has 2 points of padding and 0.5-point black borders
 * until told otherwise, a null border removes that side, and its font size and alignment pass on to its paragraphs.
 * SetHeight is a minimum height: taller content makes the row taller instead of being cut. Cell margins change
 * nothing in iText's table layout, nor here.
 */
using iText.Kernel.Colors;
using iText.Layout.Borders;
using iText.Layout.Properties;
using iTextSharp.text.pdf;

namespace iText.Layout.Element;

public class Cell
{
    private readonly List<IBlockElement> _content = [];
    private float _paddingTop = 2, _paddingBottom = 2, _paddingLeft = 2, _paddingRight = 2;
    private Border _borderTop = new SolidBorder(0.5f), _borderBottom = new SolidBorder(0.5f),
                   _borderLeft = new SolidBorder(0.5f), _borderRight = new SolidBorder(0.5f);
    private TextAlignment? _alignment;
    private float? _fontSize;
    private float? _height;
    private Color _background;

    internal int Rowspan { get; }
    internal int Colspan { get; }

    public Cell(int rowspan, int colspan)
    {
        Rowspan = Math.Max(1, rowspan);
        Colspan = Math.Max(1, colspan);
    }

    public Cell() : this(1, 1) { }

    public Cell Add(IBlockElement element)
    {
        _content.Add(element);
        return this;
    }

    public Cell SetPadding(float padding)
    {
        _paddingTop = _paddingBottom = _paddingLeft = _paddingRight = padding;
        return this;
    }

    public Cell SetPaddingTop(float padding)
    {
        _paddingTop = padding;
        return this;
    }

    public Cell SetPaddingBottom(float padding)
    {
        _paddingBottom = padding;
        return this;
    }

    public Cell SetMargin(float margin) => this;

    public Cell SetMarginTop(float margin) => this;

    public Cell SetMarginBottom(float margin) => this;

    public Cell SetMarginRight(float margin) => this;

    public Cell SetBorder(Border border)
    {
        _borderTop = _borderBottom = _borderLeft = _borderRight = border;
        return this;
    }

    public Cell SetBorderTop(Border border)
    {
        _borderTop = border;
        return this;
    }

    public Cell SetBorderBottom(Border border)
    {
        _borderBottom = border;
        return this;
    }

    public Cell SetTextAlignment(TextAlignment alignment)
    {
        _alignment = alignment;
        return this;
    }

    public Cell SetFontSize(float fontSize)
    {
        _fontSize = fontSize;
        return this;
    }

    public Cell SetHeight(float height)
    {
        _height = height;
        return this;
    }

    public Cell SetBackgroundColor(Color color)
    {
        _background = color;
        return this;
    }

    internal PdfPCell ToTarget(int rowspan)
    {
        var cell = new PdfPCell
        {
            Rowspan = rowspan,
            Colspan = Colspan,
            PaddingTop = _paddingTop,
            PaddingBottom = _paddingBottom,
            PaddingLeft = _paddingLeft,
            PaddingRight = _paddingRight,
            Border = (_borderTop is null ? 0 : iTextSharp.text.Rectangle.TOP_BORDER)
                   | (_borderBottom is null ? 0 : iTextSharp.text.Rectangle.BOTTOM_BORDER)
                   | (_borderLeft is null ? 0 : iTextSharp.text.Rectangle.LEFT_BORDER)
                   | (_borderRight is null ? 0 : iTextSharp.text.Rectangle.RIGHT_BORDER),
            BorderWidthTop = _borderTop?.Width ?? 0,
            BorderWidthBottom = _borderBottom?.Width ?? 0,
            BorderWidthLeft = _borderLeft?.Width ?? 0,
            BorderWidthRight = _borderRight?.Width ?? 0,
            UseAscender = true,
            UseDescender = true,
        };
        if (_height.HasValue) cell.MinimumHeight = _height.Value;
        if (_background is not null) cell.BackgroundColor = _background.Target;
        foreach (var element in _content) cell.AddElement(element.ToTarget(_fontSize, _alignment));
        return cell;
    }
}
