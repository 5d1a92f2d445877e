namespace Freedom.Core.CoreInterface;

/// <summary>Writes an amount in Spanish words, as invoices and receipts print it.</summary>
public interface INumaletService
{
    /// <summary>
    /// value: the amount, already rounded to decimalPlaces. decimalsMask: a composite format for the
    /// decimal part written as digits ("{0}/100"); empty writes the digits alone. separator: the
    /// word between the whole part and the decimals ("con"). capitalLetter: first letter upper-case.
    /// decimalsInWords: the decimals in words instead of digits. apocopateOne: a final "uno" is
    /// written "un" ("veintiún"). decimalPlaces: the currency's decimals; 0 writes no decimal part.
    /// </summary>
    string ToNumaLet(decimal value, string decimalsMask, string separator, bool capitalLetter, bool decimalsInWords, bool apocopateOne, int decimalPlaces);
}
