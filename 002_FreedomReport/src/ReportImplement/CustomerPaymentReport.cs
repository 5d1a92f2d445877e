/*
 * Lays out a customer payment receipt as text lines for a dot-matrix printer and sends it raw to a
 * named printer. PrintPaymentReceiptMatrix asks GenerateReceipMatrix for the lines, joins them
 * with the platform newline and passes the whole string to RawPrinterHelper in one call. The
 * layout is positional. Each field's place comes from fixed space counts and from which of 25 body
 * rows a block lands in, so the widths in one line decide where later text starts. The amount
 * appears twice, in words and as a figure, and both are rounded to the report's decimal places.
 */
using Freedom.Core.CoreInterface;
using Freedom.Report.BaseReport;
using Freedom.Report.RawPrint;
using Freedom.Report.ReportInterface;
using Freedom.Utility;
using Freedom.Utility.Models.EntityRPT;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;

namespace Freedom.Report.ReportImplement
{
    public class CustomerPaymentReport(INumaletService numaletService) : BasePdfReports, ICustomerPaymentReport
    {
        private readonly INumaletService _numaletService = numaletService; 

        public void PrintPaymentReceiptMatrix(string printerName, CustomerPaymentRpt rpt)
        {
            try
            {
                List<string> lines = [.. GenerateReceipMatrix(rpt)];
                RawPrinterHelper.SendStringToPrinter(printerName, string.Join(System.Environment.NewLine, [.. lines]));
            }
            catch (System.Exception ex)
            {
                throw new System.Exception(ex.Message);
            }

        }

        private IEnumerable<string> GenerateReceipMatrix(CustomerPaymentRpt rpt)
        {
            // The body always has 25 rows, however many payment details there are, and details
            // past the 25th are not printed. Output is 44 lines: 14 before the body, 25 body rows,
            // 2 totals lines and 3 trailing blanks.
            int rows = 25;
            List<string> lines =
            [
                ePrintInitialize,
                ePrintFontSize12Cpi,
                "",
                "",
                "",
                "",
                "",
                "",
            ];

            // The custom format zero-pads to 13 digits and splits them into groups of 3, 3 and 7
            // with hyphens, so 10010000045 prints as 001-001-0000045. Value throws
            // InvalidOperationException when ReceiptNum is empty.
            lines.Add($"{" ",95}{rpt.ReceiptNum.Value:000-000-0000000}");

            lines.Add("");
            lines.Add($"{" ",62}{rpt.CustomerId:0000000}-{rpt.CustomerName.ChunkRight(35)}");

            lines.Add("");
            lines.Add($"{" ",50}CC: {rpt.CustomerAccountId:0000000}-{rpt.AccountName.ChunkRight(30)}{rpt.CustomerRuc.ChunkRight(20)}");

            int decimalPlaces = rpt.DecimalPlaces.ToInteger();
            // Rounding with the same decimalPlaces used for the figure on the totals line keeps
            // the words matching the printed number.
            string valueLet = _numaletService.ToNumaLet(decimal.Round(rpt.PayValue, decimalPlaces), "", "con", false, false, false, decimalPlaces).RemoveDiacritics();
            string leyenda1 = $"Son {rpt.MoneyName}: {valueLet} {".  ".ChunkRight(180, '*')}";
            List<CustomerPaymentDetailRpt> customerPaymentDetails = [.. rpt.CustomerPaymentDetails];
            string leyenda2 = $"{(rpt.Concept + " ").ChunkRight(150, '-')}";
            lines.Add("");

            for (int i = 0; i < rows; i++)
            {
                StringBuilder line = new();
                line.Append("   ");
                bool hasInvoice = customerPaymentDetails.ElementAtOrDefault(i) != null;
                if (hasInvoice)
                {
                    long invoice = customerPaymentDetails[i].Invoice.GetValueOrDefault();
                    line.Append($"{invoice:000-000-0000000}   ");
                    // ToShortDateString follows the current culture, so the date's width, and with
                    // it the column of the value after it, depends on machine settings.
                    line.Append($"{customerPaymentDetails[i].SalesDate.ToDateTimeLocal().ToShortDateString()} ");
                    line.Append($"{customerPaymentDetails[i].ValuePayment.ToString($"N{decimalPlaces}").ChunkLeft(14)}");
                }
                else
                {
                    // The 43 spaces equal 18 for the invoice and gap, 11 for a 10-character date
                    // and space, and 14 for the value column. This keeps the legend text in the
                    // same column on rows that have no detail.
                    line.Append($"{" ",43}");
                }
                // Rows 1 to 3 carry the amount in words, 60, 60 and 59 characters at a time, and
                // rows 10 to 12 carry the concept in pieces of 30, 44 and 44. The ranges need
                // leyenda1 to be at least 179 characters long and leyenda2 at least 118, or the
                // slice throws ArgumentOutOfRangeException.
                if (i == 1)
                {
                    line.Append($"{" ",5}{leyenda1[0..60]}");
                }
                if (i == 2)
                {
                    line.Append($"{" ",5}{leyenda1[60..120]}");
                }
                if (i == 3)
                {
                    line.Append($"{" ",5}{leyenda1[120..179]}");
                }

                if (i == 10)
                {
                    line.Append($"{" ",23}{leyenda2[0..30]}");
                }
                if (i == 11)
                {
                    line.Append($"{" ",10}{leyenda2[30..74]}");
                }
                if (i == 12)
                {
                    line.Append($"{" ",10}{leyenda2[74..118]}");
                }
                if (i == 15)
                {
                    // The month is written out in Spanish whatever the machine's culture, so row
                    // 15 reads as the day, nine spaces, then for example "marzo del" and the year.
                    string datePayment = rpt.DatePayment.ToString("MMMM", CultureInfo.CreateSpecificCulture("es"));
                    line.Append($"{" ",13}{rpt.DatePayment.Day}{" ",9}{datePayment} del {rpt.DatePayment.Year}");
                }

                lines.Add(line.ToString());
            }

            lines.Add($"{" ",52}DEPOSITO: {rpt.ShopName.ChunkRight(20)} CAJA: {rpt.BoxName.ChunkRight(20)}");
            lines.Add($"{" ",10}{(rpt.MoneySymbol + " " + rpt.PayValue.ToString($"N{decimalPlaces}")).ChunkLeft(35)}");

            lines.Add("");
            lines.Add("");
            lines.Add("");
            return lines;
        }

        public void PrintReceiptDual(IEnumerable<CustomerPaymentRpt> customerPaymentCollection, Utility.Models.EntityRTO.ShopRuleRTO shopRule, Utility.Models.EntityRTO.SaleSettingRTO saleSettingRTO)
        {
        }

        public void PrintPaymentReceiptDualLaserJet(string printerName, CustomerPaymentRpt rpt)
        {
        }
    }
}
