/*
 * Stand-in for iText 7's SolidBorder: a black solid line of the given width.
 */
namespace iText.Layout.Borders;

public class SolidBorder : Border
{
    public SolidBorder(float width) : base(width) { }
}
