using Freedom.SWForms.Inteface;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Freedom.SWForms.Implement
{
    public class PrintDialogService : IPrintDialogService
    {
        /// <summary>
        /// The printer the user picks in the printer dialog, or an empty string when the dialog is
        /// cancelled.
        /// </summary>
        public string GetPrinterName()
        {
            using PrintDialog printDialog = new PrintDialog { UseEXDialog = true };
            return printDialog.ShowDialog() == DialogResult.OK ? printDialog.PrinterSettings.PrinterName : string.Empty;
        }

        /// <summary>
        /// A new PrinterSettings names the machine's default printer.
        /// </summary>
        public string GetDefaultInstalledPrinterName()
        {
            return new PrinterSettings().PrinterName;
        }
    }
}
