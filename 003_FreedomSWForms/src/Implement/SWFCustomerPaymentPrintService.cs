/*
 * Builds a landscape A4 PrintDocument that prints customer payment receipts, one receipt per page.
 * PrintReceiptDual copies the list into _receipts and hooks up BeginPrint and PrintPage.
 * BeginPrint puts _receiptIndex back to zero. PrintPage draws _receipts[_receiptIndex] into both
 * halves of the page, moves the index on and asks for another page while receipts remain. The
 * fonts, pens and string formats are inherited from BaseReport, and PrintReceiptDual calls
 * InitializeBaseReport before it builds the document.
 */
using Freedom.Core.CoreInterface;
using Freedom.SWForms.Inteface;
using Freedom.SWForms.ReportHelper;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Drawing;
using System.Drawing.Printing;

namespace Freedom.SWForms.Implement
{
    /// <summary>
    /// Each page holds one customer payment receipt, drawn twice side by side (rect1 and rect2) so
    /// it can be cut down the dashed line into two identical copies, as the sale slips are.
    /// </summary>
    public class SWFCustomerPaymentPrintService : BaseReport, ISWFCustomerPaymentPrintService
    {
        private readonly INumaletService _numaletService;
        private readonly IVariableService _variableService;
        /// <summary>
        /// _receipts and _receiptIndex are shared by every document this instance builds. A second
        /// PrintReceiptDual call replaces the list that all of them read.
        /// </summary>
        private List<CustomerPaymentRpt> _receipts = new List<CustomerPaymentRpt>();
        private int _receiptIndex = 0;

        public SWFCustomerPaymentPrintService(INumaletService numaletService, IVariableService variableService)
        {
            _numaletService = numaletService;
            _variableService = variableService;
        }

        public PrintDocument PrintReceiptDual(List<CustomerPaymentRpt> customerPaymentCollection, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO)
        {
            InitializeBaseReport();
            // ToList makes a new list, so later changes to the caller's collection do not change
            // the printed pages.
            _receipts = customerPaymentCollection.ToList();

            PrintDocument document = new PrintDocument();
            // The A4 entry is looked up by RawKind among the paper sizes the current printer
            // reports.
            PaperSize paperSize = document.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.RawKind == (int)PaperKind.A4).FirstOrDefault();
            document.DefaultPageSettings.Landscape = true;
            document.DefaultPageSettings.PaperSize = paperSize;
            // Margins are in hundredths of an inch, in the order left 20, right 15, top 10, bottom
            // 35.
            document.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35);
            document.BeginPrint += PrintDocument_BeginPrint;
            document.PrintPage += PrintDocument_PrintPage;
            return document;
        }

        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            // The index is reset on every BeginPrint, so a preview followed by a real print starts
            // both at the first receipt.
            _receiptIndex = 0;
        }

        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // With no receipts nothing is drawn and HasMorePages keeps its default of false, so
            // one blank page comes out.
            if (_receipts.Count == 0) return;
            CustomerPaymentRpt head = _receipts[_receiptIndex];
            var marginBounds = e.MarginBounds;
            // Example: MarginBounds X of 20 and width 1134 (A4 landscape 1169 less 20 and 15)
            // gives copies (1134 - 100) / 2 = 517 wide. rect1 spans 20 to 537 and rect2 starts at
            // 517 + 65 = 582.
            var doubleWidth = (marginBounds.Width - 100) / 2;
            Rectangle rect1 = new Rectangle(marginBounds.X, marginBounds.Y, doubleWidth, marginBounds.Height);
            Rectangle rect2 = new Rectangle(doubleWidth + 65, marginBounds.Y, doubleWidth, marginBounds.Height);
            Rectangle[] copies = { rect1, rect2 };

            float smallFonsHight = _fontSmall.GetHeight(e.Graphics);
            var mediumFontsHight = _fontMedium.GetHeight(e.Graphics);
            var largeFonstHight = _fontLarge.GetHeight(e.Graphics);

            // With the example sizes, rect2.Right is 582 + 517 = 1099, so the cut line sits at 20
            // + (1099 - 20) / 2 = 559. That is inside the 537 to 582 gap.
            int middlePosition = rect1.Left + (rect2.Right - rect1.Left) / 2;
            using Pen dashedPen = new Pen(Color.Black, .7F);
            dashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            e.Graphics.DrawLine(dashedPen, middlePosition, rect1.Top + 10, middlePosition, rect1.Bottom);
            using Font wingdingsFont = new Font("Wingdings", 12);
            e.Graphics.DrawString("#", wingdingsFont, Brushes.Black, middlePosition - 17, rect1.Top - 5);

            var decimalPlaces = head.DecimalPlaces.ToInteger();
            // No receipt number prints as an empty string. Otherwise the value is zero-padded into
            // 3-3-7 groups, so 1002000000123 gives 001-002-0000123.
            var receiptNum = head.ReceiptNum.HasValue ? head.ReceiptNum.Value.ToString("000-000-0000000") : "";
            // The amount is rounded to the money's decimals before it is written out in words, so
            // the words match the figure printed beside them.
            var words = StringHelper.RemoveDiacritics(_numaletService.ToNumaLet(decimal.Round(head.PayValue, decimalPlaces), "", "con", false, false, false, decimalPlaces));
            // texts[0] and texts[1] are both read below, so this wrap must yield at least two
            // lines.
            var texts = StringHelper.WordWrap(StringHelper.ChunkRight($"Son {head.MoneyName}: {words}. ", 160, ' '), 80);
            var details = head.CustomerPaymentDetails.ToList();

            foreach (Rectangle rect in copies)
            {
                // Both copies are drawn with the same offsets from rect.X and rect.Y, so every
                // position below is relative to the current copy.
                Reporthelper.DrawRoundedRectangle(e.Graphics, _penBlack, rect, 10);

                //1. Header
                float yPos = rect.Y + 10;
                e.Graphics.DrawString(_variableService.CompanyRTO?.Name, _fontLarge, Brushes.Black, rect.X + 10, yPos);
                e.Graphics.DrawString(Lang.CustomerPayment, _fontMedium, Brushes.Black, rect.X + 330, yPos);

                yPos += largeFonstHight;
                e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Shop}: {head.ShopName}", 45)}", _fontSmall, Brushes.Black, rect.X + 10, yPos);
                e.Graphics.DrawString($"{Lang.Number}: {receiptNum}", _fontSmall, Brushes.Black, rect.X + 330, yPos);

                yPos += smallFonsHight;
                e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Box}: {head.BoxName}", 45)}", _fontSmall, Brushes.Black, rect.X + 10, yPos);
                e.Graphics.DrawString($"{Lang.PaymentDate}: {head.DatePayment.ToShortDateString()}", _fontSmall, Brushes.Black, rect.X + 330, yPos);

                yPos += smallFonsHight;
                e.Graphics.DrawString($"{Lang.Money}: {head.MoneyName}", _fontSmall, Brushes.Black, rect.X + 330, yPos);

                yPos += smallFonsHight;
                e.Graphics.DrawLine(_penBlack, rect.X, yPos, rect.Right, yPos);
                // This vertical rule at X+310 runs only through the header block. It separates the
                // company column from the column at X+330.
                e.Graphics.DrawLine(_penBlack, rect.X + 310, rect.Top, rect.X + 310, yPos);

                //2. Customer
                yPos += 5;
                e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Customer}: {head.CustomerId:0000000}-{head.CustomerName}", 60)}", _fontSmall, Brushes.Black, rect.X + 10, yPos);
                e.Graphics.DrawString($"{Lang.RUC}: {head.CustomerRuc}", _fontSmall, Brushes.Black, rect.X + 350, yPos);

                yPos += mediumFontsHight;
                e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.CustomerAccount}: {head.CustomerAccountId:0000000}-{head.AccountName}", 60)}", _fontSmall, Brushes.Black, rect.X + 10, yPos);

                yPos += mediumFontsHight;
                e.Graphics.DrawLine(_penBlack, rect.X, yPos, rect.Right, yPos);

                //3. Invoices paid
                yPos += 5;
                e.Graphics.DrawString($"{Lang.Invoice}", _fontSmall, Brushes.Black, rect.X + 10, yPos);
                e.Graphics.DrawString($"{Lang.Date}", _fontSmall, Brushes.Black, rect.X + 150, yPos);
                // The amount column is right-aligned in a 95-wide box ending at X+515, which keeps
                // it inside a copy 517 wide.
                e.Graphics.DrawString($"{Lang.Amount}", _fontSmall, Brushes.Black, GetRectangle(rect.X + 420, (int)yPos, 95, (int)mediumFontsHight), _rightFormat);

                yPos += mediumFontsHight;
                e.Graphics.DrawLine(_penBlack, rect.X, yPos, rect.Right, yPos);
                yPos += 5;
                // The detail area is always 25 rows tall, as on the matrix receipt, so the total
                // and signature stay in place; payments past the 25th are not drawn.
                for (int i = 0; i < 25; i++)
                {
                    // Past the end of the list ElementAtOrDefault gives null, and that row is left
                    // blank but still takes its height.
                    var item = details.ElementAtOrDefault(i);
                    if (item != null)
                    {
                        // An invoice value of 0 is treated the same as a missing one and prints
                        // blank.
                        var invoice = item.Invoice.HasValue && item.Invoice.Value != 0 ? item.Invoice.Value.ToString("000-000-0000000") : "";
                        e.Graphics.DrawString(invoice, _fontSmall, Brushes.Black, rect.X + 10, yPos);
                        e.Graphics.DrawString(DatetimeHelper.ToDateTimeLocal(item.SalesDate).ToShortDateString(), _fontSmall, Brushes.Black, rect.X + 150, yPos);
                        e.Graphics.DrawString(item.ValuePayment.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect.X + 420, (int)yPos, 95, (int)mediumFontsHight), _rightFormat);
                    }
                    yPos += mediumFontsHight;
                }

                e.Graphics.DrawLine(_penBlack, rect.X, yPos, rect.Right, yPos);
                yPos += 5;

                //4. Total in figures and words
                e.Graphics.DrawString($"{Lang.Total.ToUpper()}: ", _fontSmallBold, Brushes.Black, rect.X + 10, yPos);
                e.Graphics.DrawString($"{texts[0]}", _fontSmall, Brushes.Black, rect.X + 55, yPos);
                // The figure is right-aligned in a box from X+400 to X+515, dropped 5 below the
                // label so it lines up with the words.
                e.Graphics.DrawString($"{head.MoneySymbol} {head.PayValue.ToString($"N{decimalPlaces}")}", _fontSmallBold, Brushes.Black, GetRectangle(rect.X + 400, (int)yPos + 5, 115, (int)mediumFontsHight), _rightFormat);
                yPos += smallFonsHight;
                e.Graphics.DrawString($"{texts[1]}", _fontSmall, Brushes.Black, rect.X + 15, yPos);

                yPos += smallFonsHight;
                e.Graphics.DrawLine(_penBlack, rect.X, yPos, rect.Right, yPos);
                yPos += 5;
                e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Concept}: {head.Concept}", 95)}", _fontSmall, Brushes.Black, rect.X + 10, yPos);

                //5. Signature of whoever receives the payment, on the right half of the copy
                yPos += smallFonsHight * 5;
                // The signature box covers the right half of the copy. Its line is inset 10 at
                // each end, with the caption centred on it.
                Rectangle signature = GetRectangle(rect.X + rect.Width / 2, (int)yPos, rect.Width / 2, (int)smallFonsHight);
                e.Graphics.DrawLine(_penBlack, signature.X + 10, signature.Y, signature.Right - 10, signature.Y);
                e.Graphics.DrawString("ACLARACION Y FIRMA", _fontCalibri, Brushes.Black, signature, _centerFormat);
            }

            // The index moves forward only after both copies are drawn, so each receipt fills
            // exactly one page.
            _receiptIndex++;
            e.HasMorePages = _receiptIndex < _receipts.Count;
        }
    }
}
