/*
 * Stand-in for iText 7's Rectangle: x and y of the lower left corner, width and height, in points.
 */
namespace iText.Kernel.Geom;

public class Rectangle
{
    private readonly float _x, _y, _width, _height;

    public Rectangle(float x, float y, float width, float height)
    {
        _x = x;
        _y = y;
        _width = width;
        _height = height;
    }

    internal Rectangle(iTextSharp.text.Rectangle source)
        : this(source.Left, source.Bottom, source.Width, source.Height) { }

    public float GetLeft() => _x;

    public float GetBottom() => _y;

    public float GetRight() => _x + _width;

    public float GetTop() => _y + _height;

    public float GetWidth() => _width;

    public float GetHeight() => _height;
}
