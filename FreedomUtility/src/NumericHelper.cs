/*
 * Number helpers: read numbers from entered text, turn report values into the int the drawing
 * calls take, and print a zero amount as an empty cell.
 */
using System.Globalization;

namespace Freedom.Utility;

public static class NumericHelper
{
    /// <summary>
    /// The whole number the text holds, or 0 when it holds none.
    /// </summary>
    public static int ToInteger(this string value)
    {
        return int.TryParse(value, NumberStyles.Integer, CultureInfo.CurrentCulture, out int result) ? result : 0;
    }

    /// <summary>
    /// The value, or 0 when there is none.
    /// </summary>
    public static int ToInteger(this int? value)
    {
        return value ?? 0;
    }

    /// <summary>
    /// Whether the text reads as a number in the current culture.
    /// </summary>
    public static bool IsDecimals(string value)
    {
        return decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out _);
    }

    /// <summary>
    /// The number the text holds in the current culture, or 0 when it holds none.
    /// </summary>
    public static decimal ToDecimal(this string value)
    {
        return decimal.TryParse(value, NumberStyles.Number, CultureInfo.CurrentCulture, out decimal result) ? result : 0;
    }

    /// <summary>
    /// The digits of the text read as one number, whatever separates them: "001-002-0000345" gives
    /// 10020000345. A text without digits gives 0.
    /// </summary>
    public static long ExtractLongFromString(this string value)
    {
        string digits = new((value ?? string.Empty).Where(char.IsDigit).ToArray());
        return long.TryParse(digits, out long result) ? result : 0;
    }

    /// <summary>
    /// The value without its fraction, toward zero: 2.9f gives 2.
    /// </summary>
    public static int ToInt(this float value)
    {
        return (int)value;
    }

    /// <summary>
    /// The amount in the given format, or an empty text when it is zero.
    /// </summary>
    public static string EmptyIfZero(this decimal value, string format)
    {
        return value == 0 ? string.Empty : value.ToString(format);
    }
}
