/*
 * Builds landscape print jobs that draw two identical copies of a voucher side by side on each
 * page, with a dashed cut line between them. One kind of voucher is for a sale and the other is
 * for a loan. InternalControlDual and SaleLoanInfoDual copy the records into fields, set A4
 * landscape and margins, and attach the shared BeginPrint handler plus their own PrintPage
 * handler. BeginPrint resets the page cursors and loads the footer logos once per instance. Each
 * PrintPage call then draws one loan, or one 29-item slice of a sale, and uses HasMorePages to
 * step through the list. Records, settings and cursors are instance fields, so calling a factory
 * again changes what an earlier document from the same instance will print.
 */
using Freedom.Core.CoreInterface;
using Freedom.SWForms.Inteface;
using Freedom.SWForms.ReportHelper;
using Freedom.Utility;
using Freedom.Utility.ConstantVariable;
using Freedom.Utility.Enums;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Printing;
using System.Text.Json;
using static Freedom.Utility.ConstantVariable.CoreConstant;
using static System.GC;

namespace Freedom.SWForms.Implement
{
    /// <summary>
    /// One instance holds the state of its print jobs: the factories write the record lists and
    /// settings, and the event handlers read them together with the three cursors declared further
    /// down.
    /// </summary>
    public class SWFSalePrintService : BaseReport, ISWFSalePrintService
    {
        /// <summary>
        /// Turns the rounded sale total into words for the TOTAL line of the sale voucher.
        /// </summary>
        private readonly INumaletService _numaletService;
        /// <summary>
        /// Private copies made with ToList in the factories, so later changes to the caller's
        /// collection do not reach a job in progress; the PrintPage handlers index them with the
        /// cursors.
        /// </summary>
        List<SaleRPT>? invoices;
        List<SaleLoanRPT>? saleLoans;
        ShopRuleRTO? _shopRule;
        /// <summary>
        /// Must be non-null when a sale is printed, because PrintDocument_PrintPage dereferences it
        /// with the null-forgiving operator.
        /// </summary>
        SaleSettingRTO? _saleSettingRTO;
        /// <summary>
        /// Footer logo thumbnails of 100 by 50 pixels, filled on the first BeginPrint; a slot stays
        /// null when its file does not exist, and the loan page skips null slots.
        /// </summary>
        Image Image1;
        Image Image2;
        Image Image3;
        Image Image4;
        Image Image5;
        Image Image6;
        Image Image7;
        Image Image8;
        /// <summary>
        /// Folder ThumbnailReceipt under the application base path; the logos are looked up there
        /// by the fixed names Image1.jpg to Image8.jpg.
        /// </summary>
        private readonly string _imagePath;
        private readonly IVariableService _variableService;
        /// <summary>
        /// Guards the one-time logo load in BeginPrint; it is set only after InitializeImage
        /// returns without throwing.
        /// </summary>
        private bool _imagesInitialized;

        #region Image
        /// <summary>
        /// Loads the eight logo slots in order, each through GenerateThumbnail. A missing file
        /// yields null for that slot. A file that Image.FromFile cannot read throws, and the slots
        /// after it are not loaded.
        /// </summary>
        private void InitializeImage()
        {
            try
            {
                Image1 = GenerateThumbnail(Path.Combine(_imagePath, "Image1.jpg"), 100, 50);
                Image2 = GenerateThumbnail(Path.Combine(_imagePath, "Image2.jpg"), 100, 50);
                Image3 = GenerateThumbnail(Path.Combine(_imagePath, "Image3.jpg"), 100, 50);
                Image4 = GenerateThumbnail(Path.Combine(_imagePath, "Image4.jpg"), 100, 50);
                Image5 = GenerateThumbnail(Path.Combine(_imagePath, "Image5.jpg"), 100, 50);
                Image6 = GenerateThumbnail(Path.Combine(_imagePath, "Image6.jpg"), 100, 50);
                Image7 = GenerateThumbnail(Path.Combine(_imagePath, "Image7.jpg"), 100, 50);
                Image8 = GenerateThumbnail(Path.Combine(_imagePath, "Image8.jpg"), 100, 50);
            }
            catch (Exception e)
            {

                // Rethrows as a plain Exception with the same message and the original as
                // InnerException, so a caller sees Exception rather than the specific type raised
                // while loading.
                throw new Exception(e.Message, e);
            }

        }

        /// <summary>
        /// Scales the whole image into a fixed thumbnailWidth by thumbnailHeight bitmap without
        /// keeping its aspect ratio. For example, a 400 by 100 logo becomes 100 by 50, shrunk 4
        /// times across and 2 times down. Returns null when the file is absent, and the caller owns
        /// the returned bitmap.
        /// </summary>
        private Image GenerateThumbnail(string filePath, int thumbnailWidth, int thumbnailHeight)
        {
            // An absent file is a normal case: null here tells the loan page to skip this slot and
            // close up the logo strip.
            if (!File.Exists(filePath))
            {
                return null;
            }

            // Image.FromFile keeps the file open until the image is disposed, so the source is
            // drawn once into the new bitmap and then released.
            var image = Image.FromFile(filePath);
            var thumbnail = new Bitmap(thumbnailWidth, thumbnailHeight);

            using (var g = Graphics.FromImage(thumbnail))
            {
                // High-quality interpolation, smoothing, pixel offset and compositing keep small
                // logos legible after the large downscale.
                g.InterpolationMode = InterpolationMode.HighQualityBicubic;
                g.SmoothingMode = SmoothingMode.HighQuality;
                g.PixelOffsetMode = PixelOffsetMode.HighQuality;
                g.CompositingQuality = CompositingQuality.HighQuality;
                g.DrawImage(image, 0, 0, thumbnailWidth, thumbnailHeight);
            }

            // Disposing the source frees the file handle; the thumbnail holds its own pixels and
            // does not depend on it.
            image.Dispose();
            return thumbnail;
        }
        #endregion
        #region Start implemetation
        /// <summary>
        /// Only stores the services and computes the logo folder; no image is read until a print
        /// job begins.
        /// </summary>
        public SWFSalePrintService(INumaletService numaletService, IVariableService variableService)
        {
            _numaletService = numaletService;
            _variableService = variableService;
            _imagePath = Path.Combine(_variableService.BaseAppPath, "ThumbnailReceipt");
        }

        /// <summary>
        /// Cursors shared by every document built from this instance. invoiceIndex and detailsIndex
        /// drive the sale pages, and saleLoanIndex drives the loan pages; PrintDocument_BeginPrint
        /// sets all three back to zero.
        /// </summary>
        int invoiceIndex = 0;
        int saleLoanIndex = 0;
        int detailsIndex = 0;
        /// <summary>
        /// Prepares a sale voucher job but does not print it. The caller runs Print or a preview on
        /// the returned document, which then raises BeginPrint once and PrintPage once per physical
        /// page.
        /// </summary>
        public PrintDocument InternalControlDual(string printerName, List<SaleRPT> rpt, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO)
        {
            InitializeBaseReport();
            // ToList fixes the record set when the document is built; an empty list gives a job
            // with a single blank page.
            invoices = rpt.ToList();
            _shopRule = shopRule;
            _saleSettingRTO = saleSettingRTO;

            PrintDocument document = new PrintDocument();
            // RawKind 9 picks the printer's A4 entry from its reported sizes; FirstOrDefault gives
            // null when the printer lists none.
            PaperSize paperSize = document.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.RawKind == 9).FirstOrDefault(); // A4 8.3 × 11.7 in
            // Landscape makes MarginBounds wide enough for two voucher copies side by side, with
            // the long edge across.
            document.DefaultPageSettings.Landscape = true;
            document.DefaultPageSettings.PaperSize = paperSize;
            // Margins are in hundredths of an inch in the order left, right, top, bottom: 0.20,
            // 0.15, 0.10 and 0.35 in. On A4 landscape (1169 by 827) MarginBounds is 1134 wide and
            // 782 high, running from y 10 to 792.
            document.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35);
            // The handlers are attached only to this new document, but they read the fields of
            // this instance rather than anything stored on the document.
            document.BeginPrint += PrintDocument_BeginPrint;
            document.PrintPage += PrintDocument_PrintPage;
            return document;
        }
        /// <summary>
        /// Same setup as InternalControlDual but for loan vouchers. ToList enumerates rpt once
        /// here, so a deferred query runs when the document is built, not while it prints.
        /// </summary>
        public PrintDocument SaleLoanInfoDual(string printerName, IEnumerable<SaleLoanRPT> rpt, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO)
        {
            InitializeBaseReport();
            saleLoans = rpt.ToList();
            _shopRule = shopRule;
            _saleSettingRTO = saleSettingRTO;

            PrintDocument document = new PrintDocument();
            PaperSize paperSize = document.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.RawKind == 9).FirstOrDefault(); // A4 8.3 × 11.7 in
            document.DefaultPageSettings.Landscape = true;
            document.DefaultPageSettings.PaperSize = paperSize;
            document.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35);
            document.BeginPrint += PrintDocument_BeginPrint;
            // The loan handler prints exactly one page per loan record.
            document.PrintPage += SaleLoanPrintDocument_PrintPage;
            return document;
        }
        #endregion
        #region PrintDocument_BeginPrint
        /// <summary>
        /// BeginPrint fires at the start of every print job, including each preview. Resetting the
        /// indexes here makes a preview followed by a real print start again from the first record
        /// instead of carrying on where the preview stopped.
        /// </summary>
        void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            invoiceIndex = 0;
            saleLoanIndex = 0;
            detailsIndex = 0;
            // Logos are loaded at most once per instance. A missing file leaves its field null and
            // is not read again on later jobs.
            if (!_imagesInitialized)
            {
                // Loading here rather than in the constructor reads the logo folder only when a
                // job starts. If InitializeImage throws, the flag stays false and the next job
                // tries again.
                InitializeImage();
                _imagesInitialized = true;
            }
        }

        #endregion
        #region InternalControl
        /// <summary>
        /// Draws invoices[invoiceIndex] and advances the index after its last items. Each PrintPage
        /// call is one physical page, and the loop ends when HasMorePages is false.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // With no records the handler draws nothing and leaves HasMorePages at its default of
            // false, so the job ends after one empty page.
            if (invoices.Count == 0) return;
            // invoiceIndex picks the record. The same record is drawn again on each continuation
            // page while detailsIndex moves through its items.
            SaleRPT head = invoices[invoiceIndex];
            var marginBounds = e.MarginBounds;
            // Each copy is half of MarginBounds after a 100-unit gutter is taken out. With a width
            // of 1134, doubleWidth is (1134 - 100) / 2 = 517, so rect1 spans 20 to 537.
            var doubleWidth = (marginBounds.Width - 100) / 2;
            Rectangle rect1 = new Rectangle(marginBounds.X, marginBounds.Y, doubleWidth, marginBounds.Height);
            // rect2 starts at doubleWidth + 65 measured from the page origin, not from
            // MarginBounds.X; with doubleWidth 517 it spans 582 to 1099.
            Rectangle rect2 = new Rectangle(doubleWidth + 65, marginBounds.Y, doubleWidth, marginBounds.Height);

            using StringFormat stringFormat = new StringFormat();
            // Far alignment right-aligns numbers inside their layout rectangles, so the right
            // edges of each numeric column line up whatever the digit count.
            stringFormat.Alignment = StringAlignment.Far;

            float leftMargin = e.MarginBounds.Left + 5;
            float topMargin = e.MarginBounds.Top;
            float yPos = 0;

            // Heights are measured against the page Graphics, so row spacing follows the units of
            // the printer or preview surface.
            float smallFonsHight = _fontSmall.GetHeight(e.Graphics);
            var mediumFontsHight = _fontMedium.GetHeight(e.Graphics);
            var largeFonstHight = _fontLarge.GetHeight(e.Graphics);

            // The cut line sits halfway between rect1's left edge and rect2's right edge. In the
            // example that is 20 + (1099 - 20) / 2 = 559 with integer division, inside the gap
            // from 537 to 582.
            int middlePosition = rect1.Left + (rect2.Right - rect1.Left) / 2;
            using Pen dashedPen = new Pen(Color.Black, .7F);
            dashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            e.Graphics.DrawLine(dashedPen, middlePosition, rect1.Top + 10, middlePosition, rect1.Bottom);

            //1. Header
            using Font wingdingsFont = new Font("Wingdings", 12); // Adjust the font size as needed
            // A Wingdings glyph is drawn at the top of the cut line, shifted 17 units left of it
            // and 5 units above the copies.
            e.Graphics.DrawString("#", wingdingsFont, Brushes.Black, middlePosition - 17, rect1.Top - 5);

            Reporthelper.DrawRoundedRectangle(e.Graphics, _penBlack, rect1, 10);
            Reporthelper.DrawRoundedRectangle(e.Graphics, _penBlack, rect2, 10);

            // yPos is the single vertical cursor for both copies. Every row is drawn into rect1
            // and rect2 at the same height, so the copies stay identical line for line.
            yPos = rect1.Y + 10;
            e.Graphics.DrawString(head.CompanyName, _fontLarge, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyName, _fontLarge, Brushes.Black, rect2.X + 10, yPos);

            // The header has two columns per copy: company data at X + 10 and document data at X +
            // 330. The vertical rule drawn at X + 310 separates them.
            e.Graphics.DrawString(Lang.InternalControl, _fontMedium, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString(Lang.InternalControl, _fontMedium, Brushes.Black, rect2.X + 330, yPos);

            yPos += largeFonstHight;
            e.Graphics.DrawString(head.CompanyAddress, _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyAddress, _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            // The id is zero-padded to ten digits, so 42 prints as 0000000042.
            e.Graphics.DrawString($"{Lang.Number}: {head.Id:0000000000}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.Number}: {head.Id:0000000000}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);

            yPos += smallFonsHight; ;
            e.Graphics.DrawString(head.CompanyCity, _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyCity, _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            e.Graphics.DrawString($"{Lang.condition}: {head.OperationTypeName}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.condition}: {head.OperationTypeName}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);


            yPos += smallFonsHight;
            e.Graphics.DrawString(head.CompanyCountry, _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyCountry, _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            e.Graphics.DrawString($"{Lang.Money}: {head.MoneyName}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.Money}: {head.MoneyName}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);

            yPos += smallFonsHight;
            e.Graphics.DrawString(head.CompanyPhoneNumber, _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyPhoneNumber, _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            e.Graphics.DrawString($"{Lang.User}: {head.UserName}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.User}: {head.UserName}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);
            yPos += smallFonsHight;
            // This rule closes the header block; the vertical divider drawn next runs from the top
            // of each copy down to it.
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);

            e.Graphics.DrawLine(_penBlack, rect1.X + 310, rect1.Top, rect1.X + 310, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X + 310, rect2.Top, rect2.X + 310, yPos);
            //2.
            yPos += 5;
            e.Graphics.DrawString($"{Lang.Date}: {head.SalesDate.ToLocalTime().ToShortDateString()}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Date}: {head.SalesDate.ToLocalTime().ToShortDateString()}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            // The date and the time both go through ToLocalTime, so they show the same day.
            // DateTime.ToLocalTime treats an Unspecified kind as UTC.
            e.Graphics.DrawString($"{Lang.Time}: {head.SalesDate.ToLocalTime().ToString("HH:mm")}", _fontSmall, Brushes.Black, rect1.X + 95, yPos);
            e.Graphics.DrawString($"{Lang.Time}: {head.SalesDate.ToLocalTime().ToString("HH:mm")}", _fontSmall, Brushes.Black, rect2.X + 95, yPos);
            // Shop and box labels are cut to 30 characters, counting the prefix, so they end
            // before the next column starts.
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Shop}: {head.ShopName}", 30)}", _fontSmall, Brushes.Black, rect1.X + 175, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Shop}: {head.ShopName}", 30)}", _fontSmall, Brushes.Black, rect2.X + 175, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Box}: {head.BoxName}", 30)}", _fontSmall, Brushes.Black, rect1.X + 340, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Box}: {head.BoxName}", 30)}", _fontSmall, Brushes.Black, rect2.X + 340, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);
            yPos += 5;
            // Customer, RUC and account share one row at X + 10, X + 250 and X + 350; the address
            // and phone take the next row.
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Customer}: {head.CustomerName}", 130)}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Customer}: {head.CustomerName}", 130)}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.RUC}: {head.CustomerRuc}", 130)}", _fontSmall, Brushes.Black, rect1.X + 250, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.RUC}: {head.CustomerRuc}", 130)}", _fontSmall, Brushes.Black, rect2.X + 250, yPos);
            e.Graphics.DrawString($"{Lang.CustomerAccount}: {head.CustomerAccountId}", _fontSmall, Brushes.Black, rect1.X + 350, yPos);
            e.Graphics.DrawString($"{Lang.CustomerAccount}: {head.CustomerAccountId}", _fontSmall, Brushes.Black, rect2.X + 350, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Address}: {head.CustomerAddress}", 130)}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Address}: {head.CustomerAddress}", 130)}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.PhoneNumber}: {head.CustomerPhone}", _fontSmall, Brushes.Black, rect1.X + 350, yPos);
            e.Graphics.DrawString($"{Lang.PhoneNumber}: {head.CustomerPhone}", _fontSmall, Brushes.Black, rect2.X + 350, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);

            //3
            yPos += 5;
            // Heading offsets from the copy's left edge are 10, 100, 280, 360, 410 and 470. The
            // item cells below use their own offsets and right-aligned boxes.
            e.Graphics.DrawString($"{Lang.ProductCode}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.ProductCode}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Description}", _fontSmall, Brushes.Black, rect1.X + 100, yPos);
            e.Graphics.DrawString($"{Lang.Description}", _fontSmall, Brushes.Black, rect2.X + 100, yPos);
            e.Graphics.DrawString($"{Lang.Quantity}", _fontSmall, Brushes.Black, rect1.X + 280, yPos);
            e.Graphics.DrawString($"{Lang.Quantity}", _fontSmall, Brushes.Black, rect2.X + 280, yPos);
            e.Graphics.DrawString($"{Lang.Price}", _fontSmall, Brushes.Black, rect1.X + 360, yPos);
            e.Graphics.DrawString($"{Lang.Price}", _fontSmall, Brushes.Black, rect2.X + 360, yPos);
            e.Graphics.DrawString($"{Lang.Discount}", _fontSmall, Brushes.Black, rect1.X + 410, yPos);
            e.Graphics.DrawString($"{Lang.Discount}", _fontSmall, Brushes.Black, rect2.X + 410, yPos);
            e.Graphics.DrawString($"{Lang.Subtotal}", _fontSmall, Brushes.Black, rect1.X + 470, yPos);
            e.Graphics.DrawString($"{Lang.Subtotal}", _fontSmall, Brushes.Black, rect2.X + 470, yPos);


            yPos += mediumFontsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);
            yPos += 5;
            // The full detail list is materialised on every page; the slice shown on this page is
            // picked inside the loop using detailsIndex.
            var productsSlice = head.SaleDetails.ToList();
            var saleSetting = _saleSettingRTO!.MaxItemInSale;
            // DecimalPlaces sets both the rounding and the N format for every money figure on this
            // record, for example N2 for 2.
            var decimalPlaces = head.DecimalPlaces;
            // 29 medium-font rows fill the space between the table heading and the totals.
            // Changing the count moves everything below and changes how many items each page
            // holds.
            const int itemRows = 29;
            // The item area is always 29 rows tall, filled or not, so the totals, legal text and
            // signatures land in the same place on every page. Items after the 29th are drawn on
            // the next page of the same record.
            for (int i = 0; i < itemRows; i++)
            {

                var heigthFontStyle = mediumFontsHight;
                // ElementAtOrDefault returns null past the end of the list, which leaves the row
                // blank. For example, with 5 items rows 5 to 28 are empty but still take their
                // height.
                var item = productsSlice.ElementAtOrDefault(detailsIndex + i);
                if (item != null)
                {
                    // Codes are cut to 14 characters and descriptions to 35 so they fit before the
                    // quantity column.
                    e.Graphics.DrawString(StringHelper.Truncate(item.Code, 14), _fontSmall, Brushes.Black, rect1.X + 5, yPos);
                    e.Graphics.DrawString(StringHelper.Truncate(item.Code, 14), _fontSmall, Brushes.Black, rect2.X + 5, yPos);
                    e.Graphics.DrawString(StringHelper.Truncate(item.Description, 35), _fontSmall, Brushes.Black, rect1.X + 90, yPos);
                    e.Graphics.DrawString(StringHelper.Truncate(item.Description, 35), _fontSmall, Brushes.Black, rect2.X + 90, yPos);

                    Rectangle rectGross = new Rectangle(rect1.X + 450, (int)yPos, 65, (int)heigthFontStyle);
                    // Price and discount are rounded to the record's decimal places before the row
                    // total is computed, so the total follows from the printed figures.
                    var grossPrice = Math.Round(item.GrossPrice, decimalPlaces);
                    var discountPrice = Math.Round(item.Discount, decimalPlaces);

                    // Quantity always shows two decimals whatever decimalPlaces is. Numbers are
                    // right-aligned in boxes 50 or 65 wide.
                    e.Graphics.DrawString(item.Quantity.ToString("N2"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 275, (int)yPos, 50, (int)heigthFontStyle), stringFormat);
                    e.Graphics.DrawString(item.Quantity.ToString("N2"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 275, (int)yPos, 50, (int)heigthFontStyle), stringFormat);
                    e.Graphics.DrawString(grossPrice.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 320, (int)yPos, 65, (int)heigthFontStyle), stringFormat);
                    e.Graphics.DrawString(grossPrice.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 320, (int)yPos, 65, (int)heigthFontStyle), stringFormat);
                    e.Graphics.DrawString(discountPrice.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 395, (int)(yPos), 65, (int)heigthFontStyle), stringFormat);
                    e.Graphics.DrawString(discountPrice.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 395, (int)(yPos), 65, (int)heigthFontStyle), stringFormat);
                    // The discount is per unit, since it comes off the price before multiplying.
                    // Example with 2 decimals: price 12.50, discount 2.50 and quantity 3 give
                    // (12.50 - 2.50) * 3 = 30.00.
                    var total = (grossPrice - discountPrice) * item.Quantity;
                    e.Graphics.DrawString(total.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 450, (int)(yPos), 65, (int)heigthFontStyle), stringFormat);
                    e.Graphics.DrawString(total.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 450, (int)(yPos), 65, (int)heigthFontStyle), stringFormat);
                }
                // yPos advances for every row, filled or blank, so the block is always 29
                // medium-font rows tall.
                yPos += mediumFontsHight;
            }

            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);

            yPos += 5;

            e.Graphics.DrawString($"{Lang.Subtotal.ToUpper()}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Subtotal.ToUpper()}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            // The subtotal and total print head.TotalNet as supplied, on every page of the record.
            // It is not summed from the rows above, so rounding in the rows can differ from it.
            e.Graphics.DrawString($"{head.TotalNet.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, GetRectangle(rect1.X + 450, (int)(yPos), 65, (int)mediumFontsHight), stringFormat);
            e.Graphics.DrawString($"{head.TotalNet.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, GetRectangle(rect2.X + 450, (int)(yPos), 65, (int)mediumFontsHight), stringFormat);

            yPos += mediumFontsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);
            yPos += 5;


            // The grand total uses the bold small font, and the amount beside it is drawn 5 units
            // lower than the label.
            e.Graphics.DrawString($"{Lang.Total.ToUpper()}: ", _fontSmallBold, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Total.ToUpper()}: ", _fontSmallBold, Brushes.Black, rect2.X + 10, yPos);

            // The amount in words is built from TotalNet rounded to decimalPlaces, the same figure
            // printed in the total cell, and its diacritics are then removed.
            var text = StringHelper.RemoveDiacritics(_numaletService.ToNumaLet(decimal.Round(head.TotalNet, decimalPlaces), "", "con", false, false, false, decimalPlaces));
            // The phrase "Son <money>: <words>. " goes through ChunkRight with width 160 and then
            // WordWrap at 80. The first wrapped line goes after the TOTAL label and the second
            // below it, so texts must hold at least two entries.
            var texts = StringHelper.WordWrap(StringHelper.ChunkRight($"Son {head.MoneyName}: {text}. ", 160, ' '), 80);
            e.Graphics.DrawString($"{texts[0]}", _fontSmall, Brushes.Black, rect1.X + 55, yPos);
            e.Graphics.DrawString($"{texts[0]}", _fontSmall, Brushes.Black, rect2.X + 55, yPos);
            e.Graphics.DrawString($"{head.TotalNet.ToString($"N{decimalPlaces}")}", _fontSmallBold, Brushes.Black, GetRectangle(rect1.X + 450, (int)(yPos) + 5, 65, (int)(mediumFontsHight)), stringFormat);
            e.Graphics.DrawString($"{head.TotalNet.ToString($"N{decimalPlaces}")}", _fontSmallBold, Brushes.Black, GetRectangle(rect2.X + 450, (int)(yPos) + 5, 65, (int)(mediumFontsHight)), stringFormat);

            yPos += smallFonsHight;
            // The second line starts further left, at X + 15, under the label rather than after
            // it.
            e.Graphics.DrawString($"{texts[1]}", _fontSmall, Brushes.Black, rect1.X + 15, yPos);
            e.Graphics.DrawString($"{texts[1]}", _fontSmall, Brushes.Black, rect2.X + 15, yPos);

            //4
            yPos += smallFonsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);

            // Fixed legal text, identical on every page and in both copies. Each string is one
            // printed line, and no wrapping is applied to it.
            List<string> list =
            [
                "Recibí conforme las mercaderías detalladas en esta nota y pagaré el importe consignado al vencimiento en el plazo señalado. La falta de pago de",
                "esta factura a su vencimiento constituirá la mora al deudor y generará en forma automática todos los intereses correspondientes y las tasas de los",
                "mismos serán fijadas según las máximas permitidas por las leyes.El único comprobante de cancelación de la Nota a Crédito constituye nuestro",
                "Recibo Oficial en el que deberá consignar el número de nota cancelada.La devolución y reclamos de las mercaderías detalladas en esta Nota serán",
                "atendidas dentro de las 48 horas.Gracias por su preferencia."
            ];

            yPos += 3;
            // The line step is the Calibri height minus 2. It comes from GetHeight() without the
            // page Graphics, unlike the other heights in this method.
            var spaceFonts = _fontCalibri.GetHeight() - 2;
            foreach (var item in list)
            {
                e.Graphics.DrawString($"{item}", _fontCalibri, Brushes.Black, rect1.X + 5, yPos);
                e.Graphics.DrawString($"{item}", _fontCalibri, Brushes.Black, rect2.X + 5, yPos);
                yPos += spaceFonts;
            }

            yPos += smallFonsHight;

            var rightCopyColumnWidth = rect2.Width / 4;
            var leftCopyColumnWidth = rect1.Width / 4;
            // The second copy reuses leftCopyColumnWidth from rect1. Both copies have the same width,
            // so the positions match.
            e.Graphics.DrawString($"{head.AuthorizingOfficer}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            // Names are printed above the first two signature columns: AuthorizingOfficer over the
            // first and AuthorizedStaff over the second.
            e.Graphics.DrawString($"{head.AuthorizedStaff}", _fontSmall, Brushes.Black, rect1.X + 10 + leftCopyColumnWidth, yPos);
            e.Graphics.DrawString($"{head.AuthorizingOfficer}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{head.AuthorizedStaff}", _fontSmall, Brushes.Black, rect2.X + 10 + leftCopyColumnWidth, yPos);

            // The signature row starts one small line below the names. Each label box is a quarter
            // of the copy width, 517 / 4 = 129 in the example.
            yPos += smallFonsHight;

            string[] strings = [
                "AUTORIZADO POR",
                "RETIRADO POR",
                "ACLARACION Y FIRMA",
                "CEDULA DE IDENTIDAD"
                ];
            // Four equal boxes per copy, one for each label in strings. Each label is centered in
            // its box, and a signature line runs along the top edge of the box.
            Rectangle[] rectangles =
            {
                GetRectangle(rect1.X,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect1.X + leftCopyColumnWidth,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect1.X +leftCopyColumnWidth*2,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect1.X +leftCopyColumnWidth*3,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight)
            };
            Rectangle[] rectangles1 =
            {
                GetRectangle(rect2.X,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect2.X + rightCopyColumnWidth,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect2.X +rightCopyColumnWidth*2,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect2.X +rightCopyColumnWidth*3,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight)
            };
            using StringFormat stringFormat1 = new StringFormat();
            stringFormat1.Alignment = StringAlignment.Center;
            stringFormat1.LineAlignment = StringAlignment.Center;
            for (int i = 0; i < 4; i++)
            {

                // The inset of 10 at each end leaves a visible gap between neighbouring signature
                // lines.
                e.Graphics.DrawLine(_penBlack, rectangles[i].X + 10, rectangles[i].Y, rectangles[i].Right - 10, rectangles[i].Y);
                e.Graphics.DrawLine(_penBlack, rectangles1[i].X + 10, rectangles1[i].Y, rectangles1[i].Right - 10, rectangles1[i].Y);
                e.Graphics.DrawString(strings[i], _fontCalibri, Brushes.Black, rectangles[i], stringFormat1);
                e.Graphics.DrawString(strings[i], _fontCalibri, Brushes.Black, rectangles1[i], stringFormat1);

            }

            // A record with more than 29 items takes another page for its next items. The index
            // moves forward only after its last page is drawn. HasMorePages asks for another page
            // while records remain.
            detailsIndex += itemRows;
            if (detailsIndex < productsSlice.Count)
            {
                e.HasMorePages = true;
                return;
            }
            // Example with 60 items: the pages show items 0 to 28, 29 to 57 and 58 to 59. After
            // the third page detailsIndex is 87, which is not below 60, so it returns to 0 and the
            // next record starts. With exactly 29 items, one page is enough.
            detailsIndex = 0;
            invoiceIndex++;

            // HasMorePages is set on every path that gets this far, so the final page of the last
            // record ends the job.
            if (invoiceIndex < invoices.Count())
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }
        #endregion
        #region SaleLoanPrintDocument_PrintPage
        /// <summary>
        /// Draws one loan per page in the same two-copy layout, with a loan summary and an
        /// amortization table instead of items and a logo strip along the bottom. A loan never
        /// continues onto a second page.
        /// </summary>
        private void SaleLoanPrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // With an empty list nothing is drawn and HasMorePages stays false.
            if (saleLoans.Count == 0) return;
            SaleLoanRPT head = saleLoans[saleLoanIndex];
            var marginBounds = e.MarginBounds;
            var doubleWidth = (marginBounds.Width - 100) / 2;
            Rectangle rect1 = new Rectangle(marginBounds.X, marginBounds.Y, doubleWidth, marginBounds.Height);
            // The second copy starts 10 units further right than on the sale page. With
            // doubleWidth 517 it spans 592 to 1109, and the cut line moves to 20 + 1089 / 2 = 564.
            Rectangle rect2 = new Rectangle(doubleWidth + 75, marginBounds.Y, doubleWidth, marginBounds.Height);


            float leftMargin = e.MarginBounds.Left + 5;
            float topMargin = e.MarginBounds.Top;
            float yPos = 0;

            float smallFonsHight = _fontSmall.GetHeight(e.Graphics);
            var mediumFontsHight = _fontMedium.GetHeight(e.Graphics);
            var largeFonstHight = _fontLarge.GetHeight(e.Graphics);

            int middlePosition = rect1.Left + (rect2.Right - rect1.Left) / 2;
            using Pen dashedPen = new Pen(Color.Black, .7F);
            dashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            e.Graphics.DrawLine(dashedPen, middlePosition, rect1.Top + 10, middlePosition, rect1.Bottom);

            //1. Header
            using Font wingdingsFont = new Font("Wingdings", 12); // Adjust the font size as needed
            e.Graphics.DrawString("#", wingdingsFont, Brushes.Black, middlePosition - 17, rect1.Top - 5);

            Reporthelper.DrawRoundedRectangle(e.Graphics, _penBlack, rect1, 10);
            Reporthelper.DrawRoundedRectangle(e.Graphics, _penBlack, rect2, 10);

            yPos = rect1.Y + 10;
            // An icon glyph from _fontSegoeMDL2Large comes before the company name, which is
            // shifted to X + 40 to make room.
            e.Graphics.DrawString("\uE10F", _fontSegoeMDL2Large, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString("\uE10F", _fontSegoeMDL2Large, Brushes.Black, rect2.X + 10, yPos);

            e.Graphics.DrawString(head.CompanyName, _fontLarge, Brushes.Black, rect1.X + 40, yPos);
            e.Graphics.DrawString(head.CompanyName, _fontLarge, Brushes.Black, rect2.X + 40, yPos);

            // A second icon sits before the Loans title at X + 325, just right of the header
            // divider at X + 310.
            e.Graphics.DrawString("\uEC92", _fontSegoeMDL2Large, Brushes.Black, rect1.X + 325, yPos);
            e.Graphics.DrawString("\uEC92", _fontSegoeMDL2Large, Brushes.Black, rect2.X + 325, yPos);
            e.Graphics.DrawString(Lang.Loans, _fontMedium, Brushes.Black, rect1.X + 350, yPos);
            e.Graphics.DrawString(Lang.Loans, _fontMedium, Brushes.Black, rect2.X + 350, yPos);

            yPos += largeFonstHight;
            e.Graphics.DrawString(head.CompanyAddress, _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyAddress, _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            e.Graphics.DrawString($"{Lang.Number}: {head.Id:0000000000}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.Number}: {head.Id:0000000000}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);

            yPos += smallFonsHight; ;
            e.Graphics.DrawString(head.CompanyCity, _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyCity, _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            // The operation type is cut to 18 characters here so it fits in the narrower right
            // header column.
            e.Graphics.DrawString($"{Lang.condition}: {StringHelper.Truncate(head.OperationTypeName, 18)}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.condition}: {StringHelper.Truncate(head.OperationTypeName, 18)}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);


            yPos += smallFonsHight;
            e.Graphics.DrawString(head.CompanyCountry, _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString(head.CompanyCountry, _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            // The company phone moves onto the country row, after an icon at X + 204, which leaves
            // the fourth header row for the user name only.
            e.Graphics.DrawString("\uE13A", _fontSegoeMDL2Medium, Brushes.Black, rect1.X + 204, yPos);
            e.Graphics.DrawString("\uE13A", _fontSegoeMDL2Medium, Brushes.Black, rect2.X + 204, yPos);
            e.Graphics.DrawString(head.CompanyPhoneNumber, _fontSmall, Brushes.Black, rect1.X + 220, yPos);
            e.Graphics.DrawString(head.CompanyPhoneNumber, _fontSmall, Brushes.Black, rect2.X + 220, yPos);



            e.Graphics.DrawString($"{Lang.Money}: {head.MoneyName}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.Money}: {head.MoneyName}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);

            yPos += smallFonsHight;
            e.Graphics.DrawString($"{Lang.User}: {head.UserName}", _fontSmall, Brushes.Black, rect1.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.User}: {head.UserName}", _fontSmall, Brushes.Black, rect2.X + 330, yPos);
            yPos += smallFonsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);

            e.Graphics.DrawLine(_penBlack, rect1.X + 310, rect1.Top, rect1.X + 310, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X + 310, rect2.Top, rect2.X + 310, yPos);
            //2.
            yPos += 5;
            e.Graphics.DrawString($"{Lang.Date}: {head.SalesDate.ToLocalTime().ToShortDateString()}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Date}: {head.SalesDate.ToLocalTime().ToShortDateString()}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Time}: {head.SalesDate.ToLocalTime().ToString("HH:mm")}", _fontSmall, Brushes.Black, rect1.X + 100, yPos);
            e.Graphics.DrawString($"{Lang.Time}: {head.SalesDate.ToLocalTime().ToString("HH:mm")}", _fontSmall, Brushes.Black, rect2.X + 100, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Shop}: {head.ShopName}", 30)}", _fontSmall, Brushes.Black, rect1.X + 175, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Shop}: {head.ShopName}", 30)}", _fontSmall, Brushes.Black, rect2.X + 175, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Box}: {head.BoxName}", 30)}", _fontSmall, Brushes.Black, rect1.X + 340, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Box}: {head.BoxName}", 30)}", _fontSmall, Brushes.Black, rect2.X + 340, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);
            yPos += 5;
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Customer}: {head.CustomerName}", 130)}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Customer}: {head.CustomerName}", 130)}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.RUC}: {head.CustomerRuc}", 130)}", _fontSmall, Brushes.Black, rect1.X + 250, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.RUC}: {head.CustomerRuc}", 130)}", _fontSmall, Brushes.Black, rect2.X + 250, yPos);
            // The account id is zero-padded to seven digits, so 315 prints as 0000315.
            e.Graphics.DrawString($"{Lang.CustomerAccount}: {head.CustomerAccountId:0000000}", _fontSmall, Brushes.Black, rect1.X + 350, yPos);
            e.Graphics.DrawString($"{Lang.CustomerAccount}: {head.CustomerAccountId:0000000}", _fontSmall, Brushes.Black, rect2.X + 350, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Address}: {head.CustomerAddress}", 130)}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Address}: {head.CustomerAddress}", 130)}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.PhoneNumber}: {head.CustomerPhone}", _fontSmall, Brushes.Black, rect1.X + 350, yPos);
            e.Graphics.DrawString($"{Lang.PhoneNumber}: {head.CustomerPhone}", _fontSmall, Brushes.Black, rect2.X + 350, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);

            //3
            yPos += 5;

            var decimalPlaces = head.DecimalPlaces;
            // Right-hand fields of the loan summary rows all start at X + 370.
            var secondColumnX = 370;
            // StartDate is printed as stored, without the ToLocalTime conversion used for
            // SalesDate above.
            e.Graphics.DrawString($"{Lang.DateSince}: {head.StartDate.ToShortDateString()}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.DateSince}: {head.StartDate.ToShortDateString()}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);

            yPos += mediumFontsHight;
            // Interest type and term kind are stored as ints and turned into upper-case localized
            // labels by GetTypeOfInterest and GetTypesOfTerm.
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.TypeOfInterest}: {GetTypeOfInterest(head.InterestType)}", 150)}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.TypeOfInterest}: {GetTypeOfInterest(head.InterestType)}", 150)}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.NumberOfInstallments}: {head.NumberInstallment}", _fontSmall, Brushes.Black, rect1.X + secondColumnX, yPos);
            e.Graphics.DrawString($"{Lang.NumberOfInstallments}: {head.NumberInstallment}", _fontSmall, Brushes.Black, rect2.X + secondColumnX, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.TypesOfTerm}: {GetTypesOfTerm(head.TypesOfTerm)}", 150)}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.TypesOfTerm}: {GetTypesOfTerm(head.TypesOfTerm)}", 150)}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            // The rate shows two decimals followed by a percent sign, so 3.5 prints as 3.50%.
            e.Graphics.DrawString($"{Lang.InterestRate}: {head.InterestRate.ToString("N2")}%", _fontSmall, Brushes.Black, rect1.X + secondColumnX, yPos);
            e.Graphics.DrawString($"{Lang.InterestRate}: {head.InterestRate.ToString("N2")}%", _fontSmall, Brushes.Black, rect2.X + secondColumnX, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.CreditOfficer}: {head.EmployeeName}", 150)}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.CreditOfficer}: {head.EmployeeName}", 150)}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Money}: {head.MoneyName}", _fontSmall, Brushes.Black, rect1.X + secondColumnX, yPos);
            e.Graphics.DrawString($"{Lang.Money}: {head.MoneyName}", _fontSmall, Brushes.Black, rect2.X + secondColumnX, yPos);

            yPos += mediumFontsHight;
            // Capital, interest and amount come from the record's totals, not from summing the
            // schedule rows below.
            e.Graphics.DrawString($"{Lang.Capital}: {head.TotalCapital.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Capital}: {head.TotalCapital.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Interest}: {head.TotalInterest.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, rect1.X + 200, yPos);
            e.Graphics.DrawString($"{Lang.Interest}: {head.TotalInterest.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, rect2.X + 200, yPos);
            e.Graphics.DrawString($"{Lang.Amount}: {head.TotalAmount.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, rect1.X + secondColumnX, yPos);
            e.Graphics.DrawString($"{Lang.Amount}: {head.TotalAmount.ToString($"N{decimalPlaces}")}", _fontSmall, Brushes.Black, rect2.X + secondColumnX, yPos);


            yPos += smallFonsHight;
            yPos += smallFonsHight;
            e.Graphics.DrawString($"{Lang.AmortizationSchedule}", _fontMedium, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.AmortizationSchedule}", _fontMedium, Brushes.Black, rect2.X + 10, yPos);

            yPos += mediumFontsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);
            //4

            yPos += 5;
            e.Graphics.DrawString($"{Lang.Fees}", _fontSmall, Brushes.Black, rect1.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Fees}", _fontSmall, Brushes.Black, rect2.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Expiration}", _fontSmall, Brushes.Black, rect1.X + 80, yPos);
            e.Graphics.DrawString($"{Lang.Expiration}", _fontSmall, Brushes.Black, rect2.X + 80, yPos);
            e.Graphics.DrawString($"{Lang.Capital}", _fontSmall, Brushes.Black, rect1.X + 200, yPos);
            e.Graphics.DrawString($"{Lang.Capital}", _fontSmall, Brushes.Black, rect2.X + 200, yPos);
            e.Graphics.DrawString($"{Lang.Interest}", _fontSmall, Brushes.Black, rect1.X + 290, yPos);
            e.Graphics.DrawString($"{Lang.Interest}", _fontSmall, Brushes.Black, rect2.X + 290, yPos);
            e.Graphics.DrawString($"{Lang.Amount}", _fontSmall, Brushes.Black, rect1.X + 390, yPos);
            e.Graphics.DrawString($"{Lang.Amount}", _fontSmall, Brushes.Black, rect2.X + 390, yPos);
            e.Graphics.DrawString($"{Lang.Balance}", _fontSmall, Brushes.Black, rect1.X + 480, yPos);
            e.Graphics.DrawString($"{Lang.Balance}", _fontSmall, Brushes.Black, rect2.X + 480, yPos);

            yPos += smallFonsHight;
            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);
            yPos += 5;

            // The schedule always takes 21 rows. Fees at index 21 and beyond are not drawn, and no
            // continuation page is requested for them.
            for (int i = 0; i < 21; i++)
            {

                var heigthFontStyle = mediumFontsHight;
                // Row i shows the i-th entry of SaleFeesRTOs in its stored order; missing rows
                // stay blank but keep their height.
                var item = head.SaleFeesRTOs.ElementAtOrDefault(i);
                if (item != null)
                {
                    // The fee number is shown over the installment count, so fee 3 of 12 prints as
                    // 3/12.
                    e.Graphics.DrawString($"{item.NumberFees}/{head.NumberInstallment}", _fontSmall, Brushes.Black, rect1.X + 15, yPos);
                    e.Graphics.DrawString($"{item.NumberFees}/{head.NumberInstallment}", _fontSmall, Brushes.Black, rect2.X + 15, yPos);
                    e.Graphics.DrawString($"{item.Expirate.ToShortDateString()}", _fontSmall, Brushes.Black, rect1.X + 80, yPos);
                    e.Graphics.DrawString($"{item.Expirate.ToShortDateString()}", _fontSmall, Brushes.Black, rect2.X + 80, yPos);
                    // Money cells go into 65-wide boxes at X + 170, 260, 365 and 445, drawn with
                    // _rightFormat.
                    e.Graphics.DrawString(item.Amortization.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 170, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                    e.Graphics.DrawString(item.Amortization.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 170, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                    e.Graphics.DrawString(item.LoanInterest.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 260, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                    e.Graphics.DrawString(item.LoanInterest.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 260, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                    e.Graphics.DrawString(item.Feesvalue.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 365, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                    e.Graphics.DrawString(item.Feesvalue.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 365, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                    e.Graphics.DrawString(item.BalanceFees.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect1.X + 445, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                    e.Graphics.DrawString(item.BalanceFees.ToString($"N{decimalPlaces}"), _fontSmall, Brushes.Black, GetRectangle(rect2.X + 445, (int)yPos, 65, (int)heigthFontStyle), _rightFormat);
                }
                yPos += mediumFontsHight;
            }

            e.Graphics.DrawLine(_penBlack, rect1.X, yPos, rect1.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rect2.X, yPos, rect2.Right, yPos);
            yPos += 2;
            // Heading above the legal text block, which repeats the five fixed lines used on the
            // sale voucher.
            e.Graphics.DrawString($"PAGARE A LA ORDEN", _fontMedium, Brushes.Black, rect1.X + 15, yPos);
            e.Graphics.DrawString($"PAGARE A LA ORDEN", _fontMedium, Brushes.Black, rect2.X + 15, yPos);

            yPos += 12;
            yPos += 12;

            List<string> list =
            [
                "Recibí conforme las mercaderías detalladas en esta nota y pagaré el importe consignado al vencimiento en el plazo señalado. La falta de pago de",
                "esta factura a su vencimiento constituirá la mora al deudor y generará en forma automática todos los intereses correspondientes y las tasas de los",
                "mismos serán fijadas según las máximas permitidas por las leyes.El único comprobante de cancelación de la Nota a Crédito constituye nuestro",
                "Recibo Oficial en el que deberá consignar el número de nota cancelada.La devolución y reclamos de las mercaderías detalladas en esta Nota serán",
                "atendidas dentro de las 48 horas.Gracias por su preferencia."
            ];

            yPos += 3;
            var spaceFonts = _fontCalibri.GetHeight() - 2;
            foreach (var item in list)
            {
                e.Graphics.DrawString($"{item}", _fontCalibri, Brushes.Black, rect1.X + 5, yPos);
                e.Graphics.DrawString($"{item}", _fontCalibri, Brushes.Black, rect2.X + 5, yPos);
                yPos += spaceFonts;
            }
            // Three small lines of space separate the legal text from the signature row; loan
            // pages print no names above the signature lines.
            yPos += smallFonsHight;
            yPos += smallFonsHight;

            var rightCopyColumnWidth = rect2.Width / 4;
            var leftCopyColumnWidth = rect1.Width / 4;

            yPos += smallFonsHight;

            string[] strings = [
                "AUTORIZADO POR",
                "RETIRADO POR",
                "ACLARACION Y FIRMA",
                "CEDULA DE IDENTIDAD"
                ];
            Rectangle[] rectangles =
            {
                GetRectangle(rect1.X,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect1.X + leftCopyColumnWidth,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect1.X +leftCopyColumnWidth*2,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect1.X +leftCopyColumnWidth*3,(int)yPos, leftCopyColumnWidth, (int)smallFonsHight)
            };
            Rectangle[] rectangles1 =
            {
                GetRectangle(rect2.X,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect2.X + rightCopyColumnWidth,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect2.X +rightCopyColumnWidth*2,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight),
                GetRectangle(rect2.X +rightCopyColumnWidth*3,(int)yPos, rightCopyColumnWidth, (int)smallFonsHight)
            };
            using StringFormat stringFormat1 = new StringFormat();
            stringFormat1.Alignment = StringAlignment.Center;
            stringFormat1.LineAlignment = StringAlignment.Center;
            for (int i = 0; i < 4; i++)
            {

                e.Graphics.DrawLine(_penBlack, rectangles[i].X + 10, rectangles[i].Y, rectangles[i].Right - 10, rectangles[i].Y);
                e.Graphics.DrawLine(_penBlack, rectangles1[i].X + 10, rectangles1[i].Y, rectangles1[i].Right - 10, rectangles1[i].Y);
                e.Graphics.DrawString(strings[i], _fontCalibri, Brushes.Black, rectangles[i], stringFormat1);
                e.Graphics.DrawString(strings[i], _fontCalibri, Brushes.Black, rectangles1[i], stringFormat1);

            }

            // In the logo strip each logo is drawn 70 by 26 with 2 units between logos, so the 100
            // by 50 thumbnails are scaled again here.
            int deltaX = 70;
            int deltaY = 26;
            int space = 2;
            int widthPosition = 0;
            // The strip sits 35 units above the bottom of each copy. With MarginBounds ending at
            // 792, the rule is at 757 and the logos start at 761.
            var heigthPosition = rect1.Bottom - 35;
            e.Graphics.DrawLine(_penBlack, rect1.X, heigthPosition, rect1.Right, heigthPosition);
            e.Graphics.DrawLine(_penBlack, rect2.X, heigthPosition, rect2.Right, heigthPosition);

            heigthPosition += 4;
            // Only logos that are present advance widthPosition: Image1 lands at 8, and each later
            // present logo sits 72 to the right of the previous position. With all seven present
            // they start at 8, 80, up to 440 and end at 510, inside a 517-wide copy. With Image1
            // missing, Image2 and Image3 land at 72 and 144.
            if (Image1 != null)
            {
                widthPosition += 8;
                e.Graphics.DrawImage(Image1, rect1.X + widthPosition, heigthPosition, deltaX, deltaY);
                e.Graphics.DrawImage(Image1, rect2.X + widthPosition, heigthPosition, deltaX, deltaY);
            }
            if (Image2 != null)
            {
                widthPosition += deltaX + space;
                e.Graphics.DrawImage(Image2, rect1.X + widthPosition, heigthPosition, deltaX, deltaY);
                e.Graphics.DrawImage(Image2, rect2.X + widthPosition, heigthPosition, deltaX, deltaY);
            }
            if (Image3 != null)
            {
                widthPosition += deltaX + space;
                e.Graphics.DrawImage(Image3, rect1.X + widthPosition, heigthPosition, deltaX, deltaY);
                e.Graphics.DrawImage(Image3, rect2.X + widthPosition, heigthPosition, deltaX, deltaY);
            }
            if (Image4 != null)
            {
                widthPosition += deltaX + space;
                e.Graphics.DrawImage(Image4, rect1.X + widthPosition, heigthPosition, deltaX, deltaY);
                e.Graphics.DrawImage(Image4, rect2.X + widthPosition, heigthPosition, deltaX, deltaY);
            }
            if (Image5 != null)
            {
                widthPosition += deltaX + space;
                e.Graphics.DrawImage(Image5, rect1.X + widthPosition, heigthPosition, deltaX, deltaY);
                e.Graphics.DrawImage(Image5, rect2.X + widthPosition, heigthPosition, deltaX, deltaY);
            }
            if (Image6 != null)
            {
                widthPosition += deltaX + space;
                e.Graphics.DrawImage(Image6, rect1.X + widthPosition, heigthPosition, deltaX, deltaY);
                e.Graphics.DrawImage(Image6, rect2.X + widthPosition, heigthPosition, deltaX, deltaY);
            }
            if (Image7 != null)
            {
                widthPosition += deltaX + space;
                e.Graphics.DrawImage(Image7, rect1.X + widthPosition, heigthPosition, deltaX, deltaY);
                e.Graphics.DrawImage(Image7, rect2.X + widthPosition, heigthPosition, deltaX, deltaY);
            }

            // One page per loan: the cursor moves on after every page, and HasMorePages stays true
            // until the last loan has been drawn.
            saleLoanIndex++;
            if (saleLoanIndex < saleLoans.Count())
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

        /// <summary>
        /// Casts the stored int to TimeIntervalEnum and returns that member's localized label in
        /// upper case. An int that matches no listed member returns the fixed English text "Unknown
        /// Time Interval".
        /// </summary>
        private string GetTypesOfTerm(int typesOfTerm)
        {
            TimeIntervalEnum enumV = (TimeIntervalEnum)typesOfTerm;
            return enumV switch
            {
                TimeIntervalEnum.EveryDay => Lang.EveryDay.ToUpper(),
                TimeIntervalEnum.EveryWeek => Lang.EveryWeek.ToUpper(),
                TimeIntervalEnum.EveryTwoWeeks => Lang.EveryTwoWeeks.ToUpper(),
                TimeIntervalEnum.EveryHalfMonth => Lang.EveryHalfMonth.ToUpper(),
                TimeIntervalEnum.EveryMonth => Lang.EveryMonth.ToUpper(),
                TimeIntervalEnum.EveryEndOfTheMonth => Lang.EveryEndOfTheMonth.ToUpper(),
                TimeIntervalEnum.EveryMonthAndHalf => Lang.EveryMonthAndHalf.ToUpper(),
                TimeIntervalEnum.EveryTwoMonths => Lang.EveryTwoMonths.ToUpper(),
                TimeIntervalEnum.EveryQuarter => Lang.EveryQuarter.ToUpper(),
                TimeIntervalEnum.EverySemester => Lang.EverySemester.ToUpper(),
                TimeIntervalEnum.EveryYear => Lang.EveryYear.ToUpper(),
                _ => "Unknown Time Interval",
            };
        }

        /// <summary>
        /// Same pattern for the interest type: only simple and compound interest have labels, and
        /// any other value gives "Unknown interest".
        /// </summary>
        private string GetTypeOfInterest(int id)
        {
            TypeOfInterestEnum enumV = (TypeOfInterestEnum)id;
            return enumV switch
            {
                TypeOfInterestEnum.SimpleInterest => Lang.SimpleInterest.ToUpper(),
                TypeOfInterestEnum.CompoundInterest => Lang.CompoundInterest.ToUpper(),
                _ => "Unknown interest"
            };
        }
        #endregion
    }
}
