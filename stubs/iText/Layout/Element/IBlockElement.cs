/*
 * Stand-in for iText 7's IBlockElement: what a Document or a Cell takes (Paragraph, Table), turned into the
 * iTextSharp element that draws it. fontSize and alignment are those the element inherits from its cell.
 */
namespace iText.Layout.Element;

public interface IBlockElement
{
    internal iTextSharp.text.IElement ToTarget(float? fontSize, Properties.TextAlignment? alignment);
}
