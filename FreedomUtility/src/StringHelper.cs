/*
 * Text helpers for fixed-width documents and request paths: cut a text to a width, pad it into a
 * column, wrap it into lines, strip accents and white space, and encode a path segment.
 */
using System.Globalization;
using System.Text;

namespace Freedom.Utility;

public static class StringHelper
{
    /// <summary>
    /// The text cut to at most maxLength characters; a shorter text is returned as it is.
    /// </summary>
    public static string Truncate(this string value, int maxLength)
    {
        if (string.IsNullOrEmpty(value) || value.Length <= maxLength)
        {
            return value;
        }

        return value.Substring(0, maxLength);
    }

    /// <summary>
    /// At most length characters of the text, starting at startIndex.
    /// </summary>
    public static string Truncate(this string value, int startIndex, int length)
    {
        if (string.IsNullOrEmpty(value) || startIndex >= value.Length)
        {
            return string.Empty;
        }

        return value.Substring(startIndex, Math.Min(length, value.Length - startIndex));
    }

    /// <summary>
    /// The first length characters of the text, as Truncate gives them.
    /// </summary>
    public static string GetSubString(this string value, int length) => Truncate(value, length);

    /// <summary>
    /// The text as a column of exactly length characters, aligned to the left: cut when longer,
    /// filled on the right with the fill character when shorter.
    /// </summary>
    public static string ChunkRight(this string value, int length, char fill = ' ')
    {
        value ??= string.Empty;
        return value.Length >= length ? value.Substring(0, length) : value.PadRight(length, fill);
    }

    /// <summary>
    /// The text as a column of exactly length characters, aligned to the right: cut when longer,
    /// filled on the left with spaces when shorter.
    /// </summary>
    public static string ChunkLeft(this string value, int length)
    {
        value ??= string.Empty;
        return value.Length >= length ? value.Substring(0, length) : value.PadLeft(length);
    }

    /// <summary>
    /// The text split into lines of at most width characters, each broken at the last space that
    /// fits (the space itself is dropped) or, for a longer word, at the width. Spaces that pad the
    /// text are kept, so a text padded to n times the width gives at least n lines.
    /// </summary>
    public static List<string> WordWrap(this string text, int width)
    {
        List<string> lines = [];
        string rest = text ?? string.Empty;
        while (rest.Length > width)
        {
            int cut = rest.LastIndexOf(' ', width);
            if (cut <= 0)
            {
                lines.Add(rest.Substring(0, width));
                rest = rest.Substring(width);
                continue;
            }

            lines.Add(rest.Substring(0, cut));
            rest = rest.Substring(cut + 1);
        }

        if (rest.Length > 0)
        {
            lines.Add(rest);
        }

        return lines;
    }

    /// <summary>
    /// The text without accents and other diacritics: "Cañón" gives "Canon".
    /// </summary>
    public static string RemoveDiacritics(string text)
    {
        string normalized = text.Normalize(NormalizationForm.FormD);
        StringBuilder sb = new();
        foreach (char c in normalized)
        {
            if (CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark)
            {
                sb.Append(c);
            }
        }

        return sb.ToString().Normalize(NormalizationForm.FormC);
    }

    /// <summary>
    /// The text without any white space: "Ana María" gives "AnaMaría".
    /// </summary>
    public static string RemoveWhiteSpace(string text)
    {
        return new string(text.Where(c => !char.IsWhiteSpace(c)).ToArray());
    }

    /// <summary>
    /// The text encoded as one segment of a request path: "A/B C" gives "A%2FB%20C".
    /// </summary>
    public static string ToUrlEncodeClient(this string text)
    {
        return Uri.EscapeDataString(text);
    }
}
