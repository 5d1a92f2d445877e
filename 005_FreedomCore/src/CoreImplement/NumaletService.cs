/*
 * Turns an amount into words. ToNumaLet writes the sign and the truncated whole part, then appends
 * the fraction either as zero-padded digits, optionally through a format mask, or as words. Words
 * splits the whole part into groups of 10^12, 10^6 and the rest, and each group passes down
 * through UpToMillion, UpToThousand and UpToHundred. The apocope flag travels down this chain to
 * choose "un" or "uno".
 */
using Freedom.Core.CoreInterface;

namespace Freedom.Core.CoreImplement;

/// <summary>Spanish cardinal words for amounts: "mil doscientos treinta y cuatro con 57".</summary>
public class NumaletService : INumaletService
{
    /// <summary>
    /// Indexed by value, since Spanish writes every number up to 29 as a single word.
    /// </summary>
    private static readonly string[] UpToTwentyNine =
    [
        "cero", "uno", "dos", "tres", "cuatro", "cinco", "seis", "siete", "ocho", "nueve",
        "diez", "once", "doce", "trece", "catorce", "quince", "dieciséis", "diecisiete", "dieciocho", "diecinueve",
        "veinte", "veintiuno", "veintidós", "veintitrés", "veinticuatro", "veinticinco", "veintiséis", "veintisiete", "veintiocho", "veintinueve",
    ];

    /// <summary>
    /// Indexes 0 to 2 are never read, because UpToHundred sends anything below 30 to
    /// UpToTwentyNine.
    /// </summary>
    private static readonly string[] Tens = ["", "", "", "treinta", "cuarenta", "cincuenta", "sesenta", "setenta", "ochenta", "noventa"];

    private static readonly string[] Hundreds = ["", "ciento", "doscientos", "trescientos", "cuatrocientos", "quinientos", "seiscientos", "setecientos", "ochocientos", "novecientos"];

    public string ToNumaLet(decimal value, string decimalsMask, string separator, bool capitalLetter, bool decimalsInWords, bool apocopateOne, int decimalPlaces)
    {
        decimal amount = Math.Abs(value);
        long whole = (long)decimal.Truncate(amount);
        string text = (value < 0 ? "menos " : "") + Words(whole, apocopateOne);

        if (decimalPlaces > 0)
        {
            // For 1234.567 with two places: 0.567 × 100 = 56.7, which rounds to 57; decimal.Round
            // rounds halves to even, so 12.5 becomes 12.
            long fraction = (long)decimal.Round((amount - whole) * (decimal)Math.Pow(10, decimalPlaces));
            // Pads to the place count, so a fraction of 5 with two places prints "05".
            string digits = fraction.ToString(new string('0', decimalPlaces));
            string decimals = decimalsInWords ? Words(fraction, apocopateOne)
                : string.IsNullOrEmpty(decimalsMask) ? digits : string.Format(decimalsMask, digits);
            text += $" {separator} {decimals}";
        }

        // The text is never empty, because Words returns "cero" for zero.
        return capitalLetter ? char.ToUpper(text[0]) + text[1..] : text;
    }

    /// <summary>Words for a whole number; "un" before mil, millón and billón, and at the end when apocopated.</summary>
    private static string Words(long number, bool apocopate)
    {
        if (number == 0) return UpToTwentyNine[0];

        var parts = new List<string>();
        // Long-scale groups: 2,500,001 gives billions 0, millions 2 and rest 1.
        long billions = number / 1_000_000_000_000, millions = number / 1_000_000 % 1_000_000, rest = number % 1_000_000;
        if (billions > 0) parts.Add(UpToMillion(billions, true) + (billions == 1 ? " billón" : " billones"));
        if (millions > 0) parts.Add(UpToMillion(millions, true) + (millions == 1 ? " millón" : " millones"));
        if (rest > 0) parts.Add(UpToMillion(rest, apocopate));
        return string.Join(" ", parts);
    }

    private static string UpToMillion(long number, bool apocopate)
    {
        long thousands = number / 1000, rest = number % 1000;
        var parts = new List<string>();
        // A single thousand is "mil" and not "un mil"; 21,000 becomes "veintiún mil" through the
        // apocopated call.
        if (thousands == 1) parts.Add("mil");
        else if (thousands > 1) parts.Add(UpToThousand(thousands, true) + " mil");
        if (rest > 0) parts.Add(UpToThousand(rest, apocopate));
        return string.Join(" ", parts);
    }

    private static string UpToThousand(long number, bool apocopate)
    {
        long hundred = number / 100, rest = number % 100;
        // Exactly one hundred is "cien"; 101 goes on to "ciento uno".
        if (hundred == 1 && rest == 0) return "cien";

        var parts = new List<string>();
        if (hundred > 0) parts.Add(Hundreds[hundred]);
        if (rest > 0) parts.Add(UpToHundred(rest, apocopate));
        return string.Join(" ", parts);
    }

    private static string UpToHundred(long number, bool apocopate)
    {
        if (number < 30)
            return !apocopate ? UpToTwentyNine[number] : number == 1 ? "un" : number == 21 ? "veintiún" : UpToTwentyNine[number];

        long unit = number % 10;
        string tens = Tens[number / 10];
        if (unit == 0) return tens;
        // With apocope, 31 ends as "treinta y un".
        return $"{tens} y {(apocopate && unit == 1 ? "un" : UpToTwentyNine[unit])}";
    }
}
