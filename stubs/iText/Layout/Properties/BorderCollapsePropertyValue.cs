/*
 * Stand-in for iText 7's BorderCollapsePropertyValue. iTextSharp draws each cell's own borders, so the value changes
 * nothing.
 */
namespace iText.Layout.Properties;

public enum BorderCollapsePropertyValue
{
    COLLAPSE,
}
