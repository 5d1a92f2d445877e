/*
 * Stand-in for iText 7's Color: an RGB colour handed to iTextSharp as a BaseColor.
 */
namespace iText.Kernel.Colors;

public class Color
{
    internal iTextSharp.text.BaseColor Target { get; }

    internal Color(int red, int green, int blue)
    {
        Target = new iTextSharp.text.BaseColor(red, green, blue);
    }
}
