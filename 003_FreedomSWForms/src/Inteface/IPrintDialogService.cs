/*
 * Declares two ways to get a printer name as a string.
 */
using System.Drawing.Printing;

namespace Freedom.SWForms.Inteface
{
    public interface IPrintDialogService
    {
        string GetPrinterName();

        string GetDefaultInstalledPrinterName();
    }
}
