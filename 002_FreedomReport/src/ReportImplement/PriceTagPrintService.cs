/*
 * Produces product price tags in three forms. One is a PDF byte array of A4 sheets built with
 * iText. Another is ZPL label text sent raw to a named printer. The third goes through the native
 * tspl_dll wrapper to a USB printer. The PDF size methods only choose dimensions and fonts and
 * hand everything to PrintTagsPdf. The PDF and ZPL paths repeat each tag once per unit of
 * Quantity, while the TSPL path sends Quantity as the copy count. The injected variable service is
 * read only for the company name on TSPL tags.
 */
using Freedom.Core.CoreInterface;
using Freedom.Frontend.Models.Bindable;
using Freedom.Report.ReportInterface;
using Freedom.Report.RawPrint;
using Freedom.Utility;
using iText.Kernel.Geom;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Element;
using iText.Layout.Properties;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Freedom.Report.ReportImplement
{
    public class PriceTagPrintService(IVariableService variableService) : IPriceTagPrintService
    {
        private readonly IVariableService _variableService = variableService;

        /// <summary>
        /// Each public PDF method fixes the tag size in millimetres and the name, code and price
        /// font sizes; PrintTagsPdf does the layout.
        /// </summary>
        public byte[] PrintTagProductPdf45x15(List<PriceTagBind> priceTags)
        {
            return PrintTagsPdf(priceTags, 45, 15, 7, 6, 9);
        }

        public byte[] PrintTagProductPdf1450x350(List<PriceTagBind> priceTags)
        {
            return PrintTagsPdf(priceTags, 145, 35, 14, 12, 18);
        }

        public byte[] PrintTagProductPdf950x350(List<PriceTagBind> priceTags)
        {
            return PrintTagsPdf(priceTags, 95, 35, 12, 10, 16);
        }

        public byte[] PrintTagShelvesPdf1450x350(List<PriceTagBind> priceTags)
        {
            return PrintTagsPdf(priceTags, 145, 35, 12, 10, 36);
        }

        public byte[] PrintTagShelvesPdf950x350(List<PriceTagBind> priceTags)
        {
            return PrintTagsPdf(priceTags, 95, 35, 10, 8, 28);
        }

        /// <summary>
        /// A4 sheets of tags of widthMm x heightMm millimetres, as many across as fit, one per unit of Quantity (none
        /// for 0), each with the product's name, its code and its sale price in the given font sizes.
        /// </summary>
        private static byte[] PrintTagsPdf(List<PriceTagBind> priceTags, float widthMm, float heightMm, float nameSize, float codeSize, float priceSize)
        {
            // A Quantity of 3 gives three identical cells; Enumerable.Repeat throws
            // ArgumentOutOfRangeException for a negative Quantity.
            List<PriceTagBind> priceTagCollection = [.. priceTags.SelectMany(priceTag => Enumerable.Repeat(priceTag, priceTag.Quantity))];
            // Converts millimetres to points at 72 points per 25.4 mm inch, so a 45 x 15 mm tag
            // becomes about 127.6 x 42.5 points.
            float tagWidth = widthMm * 72f / 25.4f, tagHeight = heightMm * 72f / 25.4f;
            // The side margins centre the columns, so each column is exactly one tag wide.
            int columns = (int)((PageSize.A4.GetWidth() - 40f) / tagWidth);
            // For 45 mm tags on the 595-point-wide A4 page, (595 - 40) / 127.6 gives 4 columns and
            // margins of (595 - 510.2) / 2 ≈ 42.4 points. The same sum fits 95 mm tags 2 across
            // and 145 mm tags 1 across.
            float sideMargin = (PageSize.A4.GetWidth() - columns * tagWidth) / 2;
            // The name is cut to what fits on one line even in capitals (about 0.7 of the font size a character), so
            // no tag grows past its height.
            int nameLength = (int)((tagWidth - 4f) / (nameSize * 0.7f));

            using var ms = new MemoryStream();
            using (var writer = new PdfWriter(ms))
            {
                using var pdfDoc = new PdfDocument(writer);
                Document doc = new(pdfDoc, PageSize.A4);
                // Top and bottom margins stay at 20 points; only the side margins come from the
                // column calculation.
                doc.SetMargins(20f, sideMargin, 20f, sideMargin);

                Table table = new Table(UnitValue.CreatePercentArray(columns)).UseAllAvailableWidth();
                foreach (PriceTagBind priceTag in priceTagCollection)
                {
                    // The price uses the tag's own decimal places in the current culture. For
                    // example, 1234.5 with 2 places and symbol "$" gives "$. 1,234.50" under an
                    // English culture.
                    string priceData = $"{priceTag.MoneySymbol}. {priceTag.SalePrice.ToString($"N{priceTag.DecimalPlaces}")}";
                    table.AddCell(new Cell()
                        .Add(new Paragraph(priceTag.Name.Truncate(nameLength)).SetFontSize(nameSize))
                        .Add(new Paragraph(priceTag.Code).SetFontSize(codeSize))
                        .Add(new Paragraph(priceData).SetFontSize(priceSize))
                        .SetTextAlignment(TextAlignment.CENTER)
                        .SetHeight(tagHeight));
                }
                doc.Add(table);

                doc.Close();
            }

            // MemoryStream.ToArray returns the contents even if the stream has been closed. The
            // inner block has finished and closed the PDF before the bytes are read.
            return ms.ToArray();
        }

        public void PrintTagProductZPL55x25(List<PriceTagBind> priceTags, string printerName)
        {
            // As in the PDF path, each unit of Quantity becomes its own label.
            List<PriceTagBind> priceTagCollection = [.. priceTags.SelectMany(priceTag => Enumerable.Repeat(priceTag, priceTag.Quantity))];

            StringBuilder zplCommand = new();
            int ppp = 72;

            for (int i = 0; i < priceTagCollection.Count; i++)
            {
                PriceTagBind priceTag = priceTagCollection[i];
                // With integer division, a 13-character code gives (72 - 13) / 2 = 29. That number
                // is the width passed to ChunkLeft for the "Code: " line.
                int marginCode = (ppp - priceTag.Code.Length) / 2;
                // N0 drops the decimals here, unlike the PDF and TSPL tags, which use the tag's
                // DecimalPlaces.
                string priceData = $"{priceTag.MoneySymbol}. {priceTag.SalePrice:N0}";
                string codeData = ("Code: " + priceTag.Code).ChunkLeft(marginCode);
                int startPos = 220;
                // Each label is a complete ^XA…^XZ block. ^MD sets darkness and ^FN1 carries the
                // label's index. Every field starts 220 dots from the left: the name cut to 37
                // characters, a 50-dot Code 128 barcode with no interpretation line, the code
                // text, the price in a larger font, and today's date at print time.
                string command =
                $@"^XA
^MD20
^FN1^FD{i}^FS
^FO{startPos},30^A0N,30,20^FD{priceTag.Name.Truncate(37)}^FS
^FO{startPos},60^BY2^BCN,50,N,N,N^FD{priceTag.Code}^FS
^FO{startPos},115^A0N,30,20^FD{codeData}^FS
^CF0,40
^FO{startPos},145^FD{priceData}^FS
^CF0,18
^FO{startPos},180^FD{DateTime.Now:dd/MM/yyyy}^FS
^XZ";
                zplCommand.Append(command);
            }

            // string.Join over a single string returns it unchanged, so the label blocks go out
            // back to back in one raw job.
            RawPrinterHelper.SendStringToPrinter(printerName, string.Join(Environment.NewLine, $"{zplCommand}"));
        }

        public void PrintTagProductTSPL_55x28(List<PriceTagBind> priceTags, string printerName, bool printSalePrice)
        {
            int status = -1;
            byte[] errBuff = new byte[512];
            // tspl.printer is the native handle every call below uses. It is created, its port
            // opened, used, then closed and destroyed, in that order.
            tspl_dll tspl = new();
            // A nonzero status from any open step is turned into text by FormatError and thrown;
            // whatever was opened or created is closed and destroyed before an exception leaves.
            status = tspl_dll.PrinterCreator(ref tspl.printer, "R42");

            if (status == 0)
            {
                if ((status = tspl_dll.PortOpen(tspl.printer, "USB")) == 0)
                {
                    int printerStatus = 0;
                    status = tspl_dll.TSPL_GetPrinterStatus(tspl.printer, ref printerStatus);
                    // For these three printer states the port and handle are released before the
                    // matching exception below is thrown. Any other state goes on to print.
                    if (9 == printerStatus || 12 == printerStatus || 32 == printerStatus)
                    {
                        tspl_dll.PortClose(tspl.printer);
                        tspl_dll.PrinterDestroy(tspl.printer);
                    }
                    if (9 == printerStatus)
                    {
                        throw new Exception("TSPL_Print - head opened and out of ribbon");
                    }
                    if (12 == printerStatus)
                    {
                        throw new Exception("TSPL_Print - Out of ribbon and out of paper");
                    }
                    if (32 == printerStatus)
                    {
                        throw new Exception("TSPL_Print - Printing");
                    }
                    // Each tag is built once and printed Quantity times by TSPL_Print, so the
                    // buffer is cleared and the label set up again for every tag.
                    foreach (PriceTagBind priceTag in priceTags)
                    {
                        status = tspl_dll.TSPL_ClearBuffer(tspl.printer);
                        ThrowOnTsplError(tspl, status);
                        status = tspl_dll.TSPL_Setup(tspl.printer, 50, 28, 2, 6, 1, 1, 0);
                        ThrowOnTsplError(tspl, status);
                        string companyName = _variableService.CompanyRTO.Name.Truncate(16);
                        byte[] companyNameb = System.Text.Encoding.UTF8.GetBytes(companyName);
                        status = tspl_dll.TSPL_Text(tspl.printer, 400, 220, 7, 3, 49, 49, 0, companyNameb); //49 es igual a 1, 50 es igual a 2               
                        ThrowOnTsplError(tspl, status);
                        // Only the first two wrapped lines are printed, at heights 10 and 35;
                        // anything WordWrap returns beyond those is dropped. An empty list prints
                        // two blank lines.
                        List<string> productNames = priceTag.Name.WordWrap(30);
                        string productname1 = (productNames.Count() > 0 ? productNames[0] : "") ?? "";
                        string productname1R = productname1.ChunkRight(30, ' ');
                        byte[] productname1b = System.Text.Encoding.UTF8.GetBytes(productname1R);
                        status = tspl_dll.TSPL_Text(tspl.printer, 10, 10, 7, 0, 49, 49, 0, productname1b);
                        ThrowOnTsplError(tspl, status);
                        string productname2 = (productNames.Count() > 1 ? productNames[1] : "") ?? "";
                        string productname2R = productname2.ChunkRight(30, ' ');
                        byte[] productname2b = System.Text.Encoding.UTF8.GetBytes(productname2R);
                        status = tspl_dll.TSPL_Text(tspl.printer, 10, 35, 7, 0, 49, 49, 0, productname2b);
                        ThrowOnTsplError(tspl, status);
                        status = tspl_dll.TSPL_BarCode(tspl.printer, 10, 70, 0, 65, 1, 0, 2, 2, priceTag.Code);
                        ThrowOnTsplError(tspl, status);
                        // When printSalePrice is false, the tag carries only the company name,
                        // product name and barcode.
                        if (printSalePrice)
                        {
                            string salePrice = priceTag.SalePrice.ToString($"N{priceTag.DecimalPlaces}");
                            string priceData = (priceTag.MoneySymbol + ": " + salePrice).CenterInRow(33, ' ');
                            byte[] priceDatab = System.Text.Encoding.UTF8.GetBytes(priceData);
                            status = tspl_dll.TSPL_Text(tspl.printer, 100, 170, 4, 0, 49, 50, 2, priceDatab); // (size horizontal, size vertical)                                
                            ThrowOnTsplError(tspl, status);
                        }
                        status = tspl_dll.TSPL_Print(tspl.printer, 1, priceTag.Quantity);
                        ThrowOnTsplError(tspl, status);
                    }
                    // This is reached only after every tag printed; on error paths
                    // ThrowOnTsplError has already released the port and handle.
                    status = tspl_dll.PortClose(tspl.printer);
                    status = tspl_dll.PrinterDestroy(tspl.printer);
                }
                else
                {
                    // The handle exists but the port did not open, so only PrinterDestroy is
                    // needed before throwing.
                    status = tspl_dll.FormatError(status, 1, errBuff, 0, 512);
                    tspl_dll.PrinterDestroy(tspl.printer);
                    throw new Exception(System.Text.Encoding.Default.GetString(errBuff));
                }
            }
            else
            {
                // Creation failed, so there is no handle or port to release.
                status = tspl_dll.FormatError(status, 1, errBuff, 0, 512);
                throw new Exception(System.Text.Encoding.Default.GetString(errBuff));
            }
        }

        /// <summary>
        /// Called after each step in the print loop: a zero status returns at once and the loop
        /// goes on, while any other status ends the whole run.
        /// </summary>
        private static void ThrowOnTsplError(tspl_dll tspl, int status)
        {
            if (status != 0)
            {
                byte[] errBuff = new byte[512];
                tspl_dll.FormatError(status, 1, errBuff, 0, 512);
                tspl_dll.PortClose(tspl.printer);
                tspl_dll.PrinterDestroy(tspl.printer);
                throw new Exception(System.Text.Encoding.Default.GetString(errBuff));
            }
        }
    }
}
