/*
 * Stand-in for iText 7's PageSize: only A4 (595 x 842 points) is used.
 */
namespace iText.Kernel.Geom;

public class PageSize : Rectangle
{
    public static readonly PageSize A4 = new(595, 842);

    private PageSize(float width, float height) : base(0, 0, width, height) { }

    internal iTextSharp.text.Rectangle Target => new(GetWidth(), GetHeight());
}
