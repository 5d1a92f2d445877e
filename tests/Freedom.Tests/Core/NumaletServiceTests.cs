/*
 * Pins NumaletService.ToNumaLet, which writes a decimal amount as Spanish words, using the
 * argument pattern the printing code uses and each of its three switches. The first theory walks
 * through units, teens, tens, hundreds, thousands, millions, a thousand millions and a billion. It
 * also covers amounts with two decimals and a negative amount. The second theory turns on, one at
 * a time, a capital first letter, decimals in words, and the shortened form of uno.
 */
using Freedom.Core.CoreImplement;
using Xunit;

namespace Freedom.Tests.Core;

/// <summary>ToNumaLet: amounts in Spanish words as invoices, tickets and receipts print them.</summary>
public sealed class NumaletServiceTests
{
    private readonly NumaletService _numalet = new();

    // The form every print call uses: (amount, "", "con", false, false, false, decimals).
    [Theory]
    [InlineData("0", 0, "cero")]
    [InlineData("1", 0, "uno")]
    [InlineData("7", 0, "siete")]
    [InlineData("15", 0, "quince")]
    [InlineData("16", 0, "dieciséis")]
    [InlineData("21", 0, "veintiuno")]
    [InlineData("22", 0, "veintidós")]
    [InlineData("30", 0, "treinta")]
    [InlineData("31", 0, "treinta y uno")]
    [InlineData("99", 0, "noventa y nueve")]
    [InlineData("100", 0, "cien")]
    [InlineData("101", 0, "ciento uno")]
    [InlineData("500", 0, "quinientos")]
    [InlineData("999", 0, "novecientos noventa y nueve")]
    [InlineData("1000", 0, "mil")]
    [InlineData("1001", 0, "mil uno")]
    [InlineData("2000", 0, "dos mil")]
    [InlineData("21000", 0, "veintiún mil")]
    [InlineData("101000", 0, "ciento un mil")]
    [InlineData("150000", 0, "ciento cincuenta mil")]
    [InlineData("1000000", 0, "un millón")]
    [InlineData("2500000", 0, "dos millones quinientos mil")]
    [InlineData("31000000", 0, "treinta y un millones")]
    [InlineData("1000000000", 0, "mil millones")]
    [InlineData("1000000000000", 0, "un billón")]
    [InlineData("1234.57", 2, "mil doscientos treinta y cuatro con 57")]
    [InlineData("10.05", 2, "diez con 05")]
    [InlineData("10", 2, "diez con 00")]
    [InlineData("-5", 0, "menos cinco")]
    public void ToNumaLet_AsThePrintsCallIt(string amount, int decimals, string expected)
    {
        // Amounts arrive as invariant-culture strings because attribute arguments cannot be
        // decimal. With decimals set to 2, the cents print as two digits after con, so 10 becomes
        // diez con 00.
        Assert.Equal(expected, _numalet.ToNumaLet(decimal.Parse(amount, System.Globalization.CultureInfo.InvariantCulture), "", "con", false, false, false, decimals));
    }

    [Theory]
    [InlineData("{0}/100", true, false, false, "Veintiuno con 50/100")]
    [InlineData("", false, true, false, "veintiuno con cincuenta")]
    [InlineData("", false, false, true, "veintiún con 50")]
    public void ToNumaLet_Options(string mask, bool capital, bool decimalsInWords, bool apocopate, string expected)
    {
        // Uses 21.50 with two decimals. The mask {0}/100 appends /100 after the cents, decimals in
        // words spells 50 as cincuenta, and the last switch turns veintiuno into veintiún.
        Assert.Equal(expected, _numalet.ToNumaLet(21.50m, mask, "con", capital, decimalsInWords, apocopate, 2));
    }
}
