/*
 * Stand-in for iText 7's UnitValue, as far as percent column widths go: CreatePercentArray scales the given relative
 * widths to add up to 100 percent, or makes n equal columns.
 */
namespace iText.Layout.Properties;

public class UnitValue
{
    internal float Value { get; }

    private UnitValue(float value)
    {
        Value = value;
    }

    public static UnitValue[] CreatePercentArray(float[] values)
    {
        float sum = values.Sum();
        return [.. values.Select(v => new UnitValue(v * 100 / sum))];
    }

    public static UnitValue[] CreatePercentArray(int size)
    {
        return CreatePercentArray(Enumerable.Repeat(1f, size).ToArray());
    }
}
