/*
 * Stand-in for iText 7's ColorConstants: the two colours the reports use, with iText's RGB values.
 */
namespace iText.Kernel.Colors;

public static class ColorConstants
{
    public static readonly Color LIGHT_GRAY = new(192, 192, 192);
    public static readonly Color PINK = new(255, 175, 175);
}
