/*
 * Stand-in for iText 7's TextAlignment.
 */
namespace iText.Layout.Properties;

public enum TextAlignment
{
    LEFT,
    CENTER,
    RIGHT,
}
