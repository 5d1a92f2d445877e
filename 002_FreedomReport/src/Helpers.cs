/*
 * Extension helpers that shape report text: they blank out empty invoice numbers, repeat
 * characters, truncate floats, center text in fixed-width rows and strip accents.
 */
using System.Text;

namespace Freedom.Report;

public static class Helpers
{
    public static string GetInvoice(this long? invoice, string format)
    {
        // Null and zero both print as an empty string; 42 with format "D6" gives "000042".
        return invoice.HasValue && invoice.Value != 0 ?
        invoice.Value.ToString(format) : "";
    }

    public static string RepeatStr(this string newchar, int quantity = 1)
    {
        // Convert.ToChar needs a one-character string and throws otherwise, so "-".RepeatStr(3) gives
        // "---" but "ab" fails.
        return new string(Convert.ToChar(newchar), quantity);
    }

    public static int ToInt(this float value)
    {
        // The cast drops the fraction toward zero: 2.9f gives 2 and -2.9f gives -2.
        return (int)value;
    }

    /// <summary>
    /// Métodos de extensión string para RT
    /// </summary>
    public static string CenterInRow(this string source, int totalWidth, char filled = ' ')
    {
        string workString = Utility.StringHelper.Truncate(source, totalWidth).Trim();
        int totalPaddingSize = totalWidth - workString.Length;
        int startPaddingSize = totalPaddingSize / 2;
        // Any odd leftover goes to the end: "abc" at width 8 leaves 5 to fill, split as 2 before
        // and 3 after.
        int endPaddingSize = totalPaddingSize - startPaddingSize;
        string result =
            new string(filled, startPaddingSize) +
            workString +
            new string(filled, endPaddingSize);

        return result;
    }

    /// <summary>
    /// Función para eliminar acentos y diacríticos en una cadena de texto.
    /// </summary>
    /// <param name="input">Cadena de texto con posibles acentos o diacríticos.</param>
    /// <returns>Cadena de texto sin acentos ni diacríticos.</returns>
    public static string RemoveDiacritics(this string input)
    {
        // Normalizar la cadena en formato FormD para descomponer caracteres acentuados
        string normalized = input.Normalize(System.Text.NormalizationForm.FormD);
        StringBuilder sb = new();

        foreach (char c in normalized)
        {
            // Verificar que no sea un diacrítico
            if (System.Globalization.CharUnicodeInfo.GetUnicodeCategory(c) != System.Globalization.UnicodeCategory.NonSpacingMark)
            {
                // FormD splits "é" into 'e' plus a combining accent, which is a non-spacing mark,
                // so only the 'e' is kept.
                sb.Append(c);
            }
        }

        return sb.ToString();
    }
}
