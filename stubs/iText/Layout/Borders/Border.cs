/*
 * Stand-in for iText 7's Border: NO_BORDER is null, as in iText, and setting a null border removes that border.
 */
namespace iText.Layout.Borders;

public abstract class Border
{
    public static readonly Border NO_BORDER = null;

    internal float Width { get; }

    protected Border(float width)
    {
        Width = width;
    }
}
