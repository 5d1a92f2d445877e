/*
 * Base of the reports: the ESC/P control strings that the raw-print reports put at the head of a job, each on a line
 * of its own.
 */
namespace Freedom.Report.BaseReport;

public class BaseMatrix
{
    /// <summary>ESC @: resets the printer to its power-on settings.</summary>
    public const string ePrintInitialize = "\u001B@";

    /// <summary>ESC M: 12 characters per inch (elite pitch), the pitch of the preprinted forms.</summary>
    public const string ePrintFontSize12Cpi = "\u001BM";

    /// <summary>ESC 3 n: line spacing of n/180 inch; 24 packs the thermal ticket lines closer than the default.</summary>
    public const string eLineSpaceThermal = "\u001B3\u0018";

    /// <summary>ESC 0: line spacing of 1/8 inch for the matrix ticket.</summary>
    public const string eLineSpaceMatrix = "\u001B0";
}
