/*
 * P/Invoke wrapper of the TSPL label printer SDK: a printer handle made for a model, a port opened on it, then
 * TSPL commands (clear, setup, text, barcode, print) sent through it. Every call returns 0 on success or an error
 * code that FormatError turns into text.
 */
using System.Runtime.InteropServices;

namespace Freedom.Report.RawPrint;

public class tspl_dll
{
    private const string Library = "tspl";

    public IntPtr printer;

    [DllImport(Library)]
    public static extern int PrinterCreator(ref IntPtr printer, string model);

    [DllImport(Library)]
    public static extern int PrinterDestroy(IntPtr printer);

    [DllImport(Library)]
    public static extern int PortOpen(IntPtr printer, string setting);

    [DllImport(Library)]
    public static extern int PortClose(IntPtr printer);

    [DllImport(Library)]
    public static extern int TSPL_GetPrinterStatus(IntPtr printer, ref int status);

    [DllImport(Library)]
    public static extern int TSPL_ClearBuffer(IntPtr printer);

    [DllImport(Library)]
    public static extern int TSPL_Setup(IntPtr printer, int labelWidth, int labelHeight, int speed, int density, int sensorType, int gap, int offset);

    /// <summary>
    /// The SDK reads the text as a C string, so the caller's bytes go out with a terminating zero.
    /// </summary>
    public static int TSPL_Text(IntPtr printer, int x, int y, int font, int rotation, int xMultiplication, int yMultiplication, int alignment, byte[] data)
        => TSPL_TextZ(printer, x, y, font, rotation, xMultiplication, yMultiplication, alignment, [.. data, 0]);

    [DllImport(Library, EntryPoint = "TSPL_Text")]
    private static extern int TSPL_TextZ(IntPtr printer, int x, int y, int font, int rotation, int xMultiplication, int yMultiplication, int alignment, byte[] data);

    [DllImport(Library)]
    public static extern int TSPL_BarCode(IntPtr printer, int x, int y, int type, int height, int readable, int rotation, int narrow, int wide, string code);

    [DllImport(Library)]
    public static extern int TSPL_Print(IntPtr printer, int sets, int copies);

    [DllImport(Library)]
    public static extern int FormatError(int errorCode, int langId, byte[] buffer, int offset, int size);
}
