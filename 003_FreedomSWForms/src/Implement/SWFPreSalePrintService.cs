/*
 * Builds a GDI+ print job for a list of pre-sale delivery notes and lays out each sheet as two
 * identical tickets side by side on landscape A4. InternalControlDual stores the notes and
 * settings, resets the note cursor and returns a PrintDocument wired to this instance's BeginPrint
 * and PrintPage handlers. BeginPrint resets both cursors and loads the footer thumbnails once per
 * instance. PrintPage then draws one sheet per call from the shared fields: header, customer
 * block, a fixed 26-row item grid, totals, the amount in words, legal text, signatures and footer
 * images. It sets HasMorePages until every line of every note has been printed.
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
    /// Holds print state in fields between calls, so one instance serves one print job at a time; a
    /// second InternalControlDual call replaces the notes and settings that the handlers of an
    /// earlier document also read.
    /// </summary>
    public class SWFPreSalePrintService : BaseReport, ISWFPreSalePrintService
    {
        /// <summary>
        /// Turns the note's net total into words for the "Son ..." line under the totals.
        /// </summary>
        private readonly INumaletService _numaletService;
        /// <summary>
        /// Supplies BaseAppPath, under which the thumbnail folder is located.
        /// </summary>
        private readonly IVariableService _variableService;
        /// <summary>
        /// Footer thumbnails, each loaded from a fixed file name; a field stays null when its file
        /// is absent, and the footer only draws the non-null ones.
        /// </summary>
        private Image Image1;
        private Image Image2;
        private Image Image3;
        private Image Image4;
        private Image Image5;
        private Image Image6;
        private Image Image7;
        private Image Image8;
        /// <summary>
        /// Private copy of the notes passed to InternalControlDual, read by PrintPage through
        /// preSalesIndex.
        /// </summary>
        private List<PreSaleRPT> preSales;
        /// <summary>
        /// Index into preSales of the note on the current sheet; it moves on only after all of that
        /// note's lines have been printed.
        /// </summary>
        private int preSalesIndex = 0;
        /// <summary>
        /// Index of the first detail line on the current sheet, advanced by 26 per sheet and reset
        /// to 0 when a note is finished.
        /// </summary>
        private int detailsIndex = 0;
        private ShopRuleRTO _shopRule;
        private SaleSettingRTO _saleSettingRTO;
        /// <summary>
        /// Folder holding Image1.jpg to Image8.jpg, fixed at construction time from BaseAppPath.
        /// </summary>
        private readonly string _imagePath;
        /// <summary>
        /// Set only after InitializeImage returns normally; if loading throws, the flag stays false
        /// and the next BeginPrint tries again.
        /// </summary>
        private bool _imagesInitialized;

        /// <summary>
        /// Only stores the services and computes the image folder; no file is touched until the
        /// first print begins.
        /// </summary>
        public SWFPreSalePrintService(INumaletService numaletService, IVariableService variableService)
        {
            _numaletService = numaletService;
            _variableService = variableService;
            _imagePath = Path.Combine(_variableService.BaseAppPath, "ThumbnailReceipt");
        }

        /// <summary>
        /// Loads the eight thumbnails in order, each scaled to 100 by 50 pixels; an exception on
        /// any file stops the rest, so later fields keep their previous values.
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
            catch (Exception ex)
            {
                // Wraps any load error in a new Exception with the same message and the original
                // as InnerException, so the print run that triggered BeginPrint fails.
                throw new Exception(ex.Message, ex);
            }
        }

        /// <summary>
        /// Returns a new bitmap of the given size with the source image stretched to fill it,
        /// ignoring the aspect ratio; returns null when the file is absent.
        /// </summary>
        private Image GenerateThumbnail(string filePath, int thumbnailWidth, int thumbnailHeight)
        {
            // A missing file is not an error: the null result makes the footer skip that slot.
            if (!File.Exists(filePath))
                return null;

            // A file that exists but is not a readable image makes Image.FromFile throw here, and
            // that exception goes up through InitializeImage.
            var originalImage = Image.FromFile(filePath);
            Image thumbnailImage = new Bitmap(thumbnailWidth, thumbnailHeight);

            using (Graphics graphic = Graphics.FromImage(thumbnailImage))
            {
                graphic.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.HighQualityBicubic;
                graphic.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighQuality;
                graphic.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                graphic.CompositingQuality = System.Drawing.Drawing2D.CompositingQuality.HighQuality;
                // The source is stretched to the full thumbnail size, so a 400 by 100 picture
                // becomes 100 by 50, halving its proportions.
                graphic.DrawImage(originalImage, 0, 0, thumbnailWidth, thumbnailHeight);
            }

            // Disposing the source releases the file, which Image.FromFile holds open while the
            // image is alive; only the redrawn copy is kept.
            originalImage.Dispose();
            return thumbnailImage;
        }

        /// <summary>
        /// Only prepares the document and does not print; the caller starts printing or previewing,
        /// which raises BeginPrint and then PrintPage once per sheet.
        /// </summary>
        public PrintDocument InternalControlDual(string printerName, List<PreSaleRPT> rpt, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO)
        {
            // Called first on every request, before any state for the new job is set.
            InitializeBaseReport();

            // The spread copies the caller's list, so later changes to that list do not alter
            // pages printed from this document.
            preSales = [.. rpt];
            _shopRule = shopRule;
            _saleSettingRTO = saleSettingRTO;
            preSalesIndex = 0;
            PrintDocument printDocument = new();
            // Picks the A4 entry from the printer's reported paper sizes by raw kind, taking the
            // first match.
            PaperSize paperSize = printDocument.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.RawKind == (int)PaperKind.A4).FirstOrDefault();
            printDocument.DefaultPageSettings.Landscape = true;
            printDocument.DefaultPageSettings.PaperSize = paperSize;
            // Margins are in hundredths of an inch: left 20, right 15, top 10, bottom 35. They set
            // the MarginBounds that PrintPage splits into two tickets.
            printDocument.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35);
            // Both handlers are attached to this document, so they share this instance's fields
            // for the whole job.
            printDocument.PrintPage += PrintDocument_PrintPage;
            printDocument.BeginPrint += PrintDocument_BeginPrint;
            return printDocument;
        }

        /// <summary>
        /// Runs at the start of each print or preview pass, so both cursors start again at the
        /// first note and its first line.
        /// </summary>
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            preSalesIndex = 0;
            detailsIndex = 0;
            // Images load lazily, only on the first run. A missing file leaves its field null and
            // is not read again on later runs.
            if (!_imagesInitialized)
            {
                InitializeImage();
                _imagesInitialized = true;
            }
        }

        /// <summary>
        /// Draws one sheet: the same content at the same offsets into both tickets, the left and
        /// the right one. It decides from detailsIndex and preSalesIndex whether another sheet
        /// follows.
        /// </summary>
        private void PrintDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // With no notes the handler draws nothing and leaves HasMorePages at its default, so
            // the job ends after one blank sheet.
            if (preSales.Count == 0) return;

            // One note per sheet, or more when its lines pass 26; preSalesIndex advances at the end
            // of this handler and is reset in BeginPrint, so print preview followed by printing
            // starts again from the first note.
            var model = preSales[preSalesIndex];

            var marginBounds = e.MarginBounds;
            // Splits the margin area into two equal columns with 100 units left over between them;
            // for a width of 1134, columnWidth is (1134 - 100) / 2 = 517.
            var columnWidth = (marginBounds.Width - 100) / 2;
            var leftTicket = new Rectangle(marginBounds.X, marginBounds.Y, columnWidth, marginBounds.Height);
            // The right ticket starts at columnWidth + 75 without adding marginBounds.X; with
            // columnWidth 517 it spans 592 to 1109, while a left margin of 20 puts the left ticket
            // at 20 to 537.
            var rightTicket = new Rectangle(columnWidth + 75, marginBounds.Y, columnWidth, marginBounds.Height);

            float yPos = 0;

            float smallFontHeight = _fontSmall.GetHeight(e.Graphics);
            float mediumFontHeight = _fontMedium.GetHeight(e.Graphics);
            float largeFontHeight = _fontLarge.GetHeight(e.Graphics);

            //LINEA ENTRE TICKET
            int middleX = leftTicket.Left + (rightTicket.Right - leftTicket.Left) / 2;
            using Pen dashedPen = new(Color.Black, 0.7f);
            dashedPen.DashStyle = System.Drawing.Drawing2D.DashStyle.Dash;
            // The dashed divider sits halfway between the left ticket's left edge and the right
            // ticket's right edge; with 20 and 1109 that is 20 + 1089 / 2 = 564, inside the gap
            // between the tickets.
            e.Graphics.DrawLine(dashedPen, middleX, leftTicket.Top + 10, middleX, leftTicket.Bottom);

            using Font wingdingsFont = new Font("Wingdings", 12);
            e.Graphics.DrawString("#", wingdingsFont, Brushes.Black, middleX - 17, leftTicket.Top - 5);
            // Each ticket is outlined by a rounded rectangle with radius 10 over its whole height,
            // so everything below is drawn inside these frames.
            Reporthelper.DrawRoundedRectangle(e.Graphics, _penBlack, leftTicket, 10);
            Reporthelper.DrawRoundedRectangle(e.Graphics, _penBlack, rightTicket, 10);

            // yPos is the running baseline shared by both tickets; each row adds the height of the
            // font it used, plus a few units of padding after each rule.
            yPos = leftTicket.Y + 10;
            e.Graphics.DrawString("\uE10F", _fontSegoeMDL2Large, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString("\uE10F", _fontSegoeMDL2Large, Brushes.Black, rightTicket.X + 10, yPos);

            e.Graphics.DrawString(model.CompanyName, _fontLarge, Brushes.Black, leftTicket.X + 40, yPos);
            e.Graphics.DrawString(model.CompanyName, _fontLarge, Brushes.Black, rightTicket.X + 40, yPos);


            e.Graphics.DrawString("\uE7BF", _fontSegoeMDL2Large, Brushes.Black, leftTicket.X + 325, yPos);
            e.Graphics.DrawString("\uE7BF", _fontSegoeMDL2Large, Brushes.Black, rightTicket.X + 325, yPos);

            e.Graphics.DrawString(Lang.DeliveryNote, _fontMedium, Brushes.Black, leftTicket.X + 350, yPos);
            e.Graphics.DrawString(Lang.DeliveryNote, _fontMedium, Brushes.Black, rightTicket.X + 350, yPos);

            // The header has two columns: company details from X+10 on the left and note details
            // from about X+330 on the right, split by the vertical rule drawn further down.
            yPos += largeFontHeight;
            e.Graphics.DrawString(model.CompanyAddress, _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString(model.CompanyAddress, _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);

            // The note Id is zero-padded to ten digits, so Id 42 prints as 0000000042.
            e.Graphics.DrawString($"{Lang.Number}: { model.Id:0000000000}", _fontSmall, Brushes.Black, leftTicket.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.Number}: { model.Id:0000000000}", _fontSmall, Brushes.Black, rightTicket.X + 330, yPos);

            yPos += smallFontHeight;
            e.Graphics.DrawString($"{model.CompanyCity}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{model.CompanyCity}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);

            e.Graphics.DrawString($"{Lang.condition}: {model.OperationTypeName}", _fontSmall, Brushes.Black, leftTicket.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.condition}: {model.OperationTypeName}", _fontSmall, Brushes.Black, rightTicket.X + 330, yPos);

            yPos += smallFontHeight;
            e.Graphics.DrawString($"{model.CompanyCountry}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{model.CompanyCountry}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);

            e.Graphics.DrawString("\uE13A", _fontSegoeMDL2Medium, Brushes.Black, leftTicket.X + 204, yPos);
            e.Graphics.DrawString("\uE13A", _fontSegoeMDL2Medium, Brushes.Black, rightTicket.X + 204, yPos);

            e.Graphics.DrawString($"{model.CompanyPhoneNumber}", _fontSmall, Brushes.Black, leftTicket.X + 220, yPos);
            e.Graphics.DrawString($"{model.CompanyPhoneNumber}", _fontSmall, Brushes.Black, rightTicket.X + 220, yPos);

            e.Graphics.DrawString($"{Lang.Money}: {model.MoneyName}", _fontSmall, Brushes.Black, leftTicket.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.Money}: {model.MoneyName}", _fontSmall, Brushes.Black, rightTicket.X + 330, yPos);

            yPos += smallFontHeight;
            e.Graphics.DrawString($"{Lang.User}: {model.UserName}", _fontSmall, Brushes.Black, leftTicket.X + 330, yPos);
            e.Graphics.DrawString($"{Lang.User}: {model.UserName}", _fontSmall, Brushes.Black, rightTicket.X + 330, yPos);

            yPos += smallFontHeight;
            // This rule closes the header; the vertical line below runs from the ticket top to
            // this same yPos to divide the header's two columns.
            e.Graphics.DrawLine(_penBlack, leftTicket.X, yPos, leftTicket.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, yPos, rightTicket.Right, yPos);


            e.Graphics.DrawLine(_penBlack, leftTicket.X + 310, leftTicket.Top, leftTicket.X + 310, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X + 310, rightTicket.Top, rightTicket.X + 310, yPos);

            yPos += 5;
            // The date uses the current culture's short date pattern, so its format depends on the
            // machine that prints.
            e.Graphics.DrawString($"{Lang.Date}: {model.PresaleDate.ToLocalTime().ToShortDateString()}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Date}: {model.PresaleDate.ToLocalTime().ToShortDateString()}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);

            // The time and the date above are both converted with ToLocalTime, so they show the
            // same day.
            e.Graphics.DrawString($"{Lang.Time}: {model.PresaleDate.ToLocalTime().ToString("HH:mm")}", _fontSmall, Brushes.Black, leftTicket.X + 95, yPos);
            e.Graphics.DrawString($"{Lang.Time}: {model.PresaleDate.ToLocalTime().ToString("HH:mm")}", _fontSmall, Brushes.Black, rightTicket.X + 95, yPos);

            // Shop and box labels are cut to 30 characters, label text included, so long names do
            // not run into the next column.
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Shop}: {model.ShopName}", 30)}", _fontSmall, Brushes.Black, leftTicket.X + 175, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Shop}: {model.ShopName}", 30)}", _fontSmall, Brushes.Black, rightTicket.X + 175, yPos);

            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Box}: {model.BoxName}", 30)}", _fontSmall, Brushes.Black, leftTicket.X + 340, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Box}: {model.BoxName}", 30)}", _fontSmall, Brushes.Black, rightTicket.X + 340, yPos);

            yPos += mediumFontHeight;
            e.Graphics.DrawLine(_penBlack, leftTicket.X, yPos, leftTicket.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, yPos, rightTicket.Right, yPos);
            yPos += 5;

            // Customer name, RUC and address lines are cut to 130 characters, label text included;
            // the fixed positions on this row do not depend on that length.
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Customer}: {model.CustomerName}", 130)}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Customer}: {model.CustomerName}", 130)}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);

            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.RUC}: {model.CustomerRuc}", 130)}", _fontSmall, Brushes.Black, leftTicket.X + 250, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.RUC}: {model.CustomerRuc}", 130)}", _fontSmall, Brushes.Black, rightTicket.X + 250, yPos);

            // The customer account number is zero-padded to seven digits, so 1234 prints as
            // 0001234.
            e.Graphics.DrawString($"{Lang.CustomerAccount}: {model.CustomerAccountId:0000000}", _fontSmall, Brushes.Black, leftTicket.X + 350, yPos);
            e.Graphics.DrawString($"{Lang.CustomerAccount}: {model.CustomerAccountId:0000000}", _fontSmall, Brushes.Black, rightTicket.X + 350, yPos);

            yPos += mediumFontHeight;
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Address}: {model.CustomerAddress}", 130)}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{StringHelper.Truncate($"{Lang.Address}: {model.CustomerAddress}", 130)}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);


            e.Graphics.DrawString($"{Lang.PhoneNumber}: {model.CustomerPhone}", _fontSmall, Brushes.Black, leftTicket.X + 350, yPos);
            e.Graphics.DrawString($"{Lang.PhoneNumber}: {model.CustomerPhone}", _fontSmall, Brushes.Black, rightTicket.X + 350, yPos);

            yPos += mediumFontHeight;
            e.Graphics.DrawLine(_penBlack, leftTicket.X, yPos, leftTicket.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, yPos, rightTicket.Right, yPos);
            yPos += 5;


            e.Graphics.DrawString($"{Lang.ProductCode}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.ProductCode}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);

            e.Graphics.DrawString($"{ Lang.Description}", _fontSmall, Brushes.Black, leftTicket.X + 100, yPos);
            e.Graphics.DrawString($"{ Lang.Description}", _fontSmall, Brushes.Black, rightTicket.X + 100, yPos);

            e.Graphics.DrawString($"{ Lang.Quantity}", _fontSmall, Brushes.Black, leftTicket.X + 280, yPos);
            e.Graphics.DrawString($"{ Lang.Quantity}", _fontSmall, Brushes.Black, rightTicket.X + 280, yPos);

            e.Graphics.DrawString($"{ Lang.Price}", _fontSmall, Brushes.Black, leftTicket.X + 360, yPos);
            e.Graphics.DrawString($"{ Lang.Price}", _fontSmall, Brushes.Black, rightTicket.X + 360, yPos);

            e.Graphics.DrawString($"{ Lang.Discount}", _fontSmall, Brushes.Black, leftTicket.X + 410, yPos);
            e.Graphics.DrawString($"{ Lang.Discount}", _fontSmall, Brushes.Black, rightTicket.X + 410, yPos);

            e.Graphics.DrawString($"{ Lang.Subtotal}", _fontSmall, Brushes.Black, leftTicket.X + 470, yPos);
            e.Graphics.DrawString($"{ Lang.Subtotal}", _fontSmall, Brushes.Black, rightTicket.X + 470, yPos);

            yPos += mediumFontHeight;
            e.Graphics.DrawLine(_penBlack, leftTicket.X, yPos, leftTicket.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, yPos, rightTicket.Right, yPos);
            yPos += 5;

            // The details are copied to a list so that each row can be read by index through
            // detailsIndex + i.
            var details = model.PreSaleDetails.ToList();
            var maxItemInSale = _saleSettingRTO.MaxItemInSale;
            // The note's own DecimalPlaces controls rounding and the number format of every amount
            // on its sheets; quantities always use two decimals.
            var decimales = model.DecimalPlaces;
            const int itemRows = 26;

            // Exactly 26 rows are always reserved whether or not there are items, so the totals
            // and signature blocks sit at the same height on every sheet; items past the 26th go
            // on the next sheet of the same note.
            for (int i = 0; i < itemRows; i++)
            {
                float itemHeight = mediumFontHeight;
                // ElementAtOrDefault returns null past the end of the list, which leaves the row
                // blank instead of throwing; with 30 lines, the second sheet fills rows 26 to 29
                // and leaves 22 rows blank.
                var detail = details.ElementAtOrDefault(detailsIndex + i);
                if (detail is not null)
                {
                    // Code is cut to 14 characters and description to 35 so that they stay left of
                    // the right-aligned number columns.
                    e.Graphics.DrawString($"{StringHelper.Truncate(detail.Code, 14)}", _fontSmall, Brushes.Black, leftTicket.X + 5, yPos);
                    e.Graphics.DrawString($"{StringHelper.Truncate(detail.Code, 14)}", _fontSmall, Brushes.Black, rightTicket.X + 5, yPos);

                    e.Graphics.DrawString($"{StringHelper.Truncate(detail.Description, 35)}", _fontSmall, Brushes.Black, leftTicket.X + 90, yPos);
                    e.Graphics.DrawString($"{StringHelper.Truncate(detail.Description, 35)}", _fontSmall, Brushes.Black, rightTicket.X + 90, yPos);

                    // Price and discount are rounded to the note's decimals before the subtotal is
                    // computed, so the row shows a result that matches the printed figures.
                    var grossPrice = Math.Round(detail.GrossPrice, decimales);
                    var discount = Math.Round(detail.Discount, decimales);
                    // Number columns are drawn right-aligned inside fixed boxes, so digits line up
                    // whatever their length.
                    e.Graphics.DrawString($"{detail.Quantity.ToString("N2")}", _fontSmall, Brushes.Black, GetRectangle(leftTicket.X + 275, (int)yPos, 50, (int)itemHeight), _rightFormat);
                    e.Graphics.DrawString($"{detail.Quantity.ToString("N2")}", _fontSmall, Brushes.Black, GetRectangle(rightTicket.X + 275, (int)yPos, 50, (int)itemHeight), _rightFormat);

                    e.Graphics.DrawString($"{grossPrice.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(leftTicket.X + 320, (int)yPos, 65, (int)itemHeight), _rightFormat);
                    e.Graphics.DrawString($"{grossPrice.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(rightTicket.X + 320, (int)yPos, 65, (int)itemHeight), _rightFormat);

                    e.Graphics.DrawString($"{discount.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(leftTicket.X + 395, (int)yPos, 65, (int)itemHeight), _rightFormat);
                    e.Graphics.DrawString($"{discount.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(rightTicket.X + 395, (int)yPos, 65, (int)itemHeight), _rightFormat);

                    // Subtotal per row is (rounded price minus rounded discount) times quantity;
                    // with 2 decimals, price 10.456 becomes 10.46 and discount 1.004 becomes 1.00,
                    // so 3 units give (10.46 - 1.00) * 3 = 28.38.
                    var subtotal = (grossPrice - discount) * detail.Quantity;
                    e.Graphics.DrawString($"{subtotal.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(leftTicket.X + 450, (int)yPos, 65, (int)itemHeight), _rightFormat);
                    e.Graphics.DrawString($"{subtotal.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(rightTicket.X + 450, (int)yPos, 65, (int)itemHeight), _rightFormat);
                }
                yPos += itemHeight;
            }

            // Because the grid always advances 26 rows, this rule and everything below it fall at
            // the same height on every sheet.
            e.Graphics.DrawLine(_penBlack, leftTicket.X, yPos, leftTicket.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, yPos, rightTicket.Right, yPos);
            yPos += 5;

            e.Graphics.DrawString($"{Lang.Subtotal.ToUpper()}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Subtotal.ToUpper()}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);
            // The summary shows model.TotalNet as given, not the sum of the row subtotals; on every
            // sheet of the note it is the whole note's total, and rounding may make the two differ.
            e.Graphics.DrawString($"{model.TotalNet.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(leftTicket.X + 450, (int)yPos, 65, (int)mediumFontHeight), _rightFormat);
            e.Graphics.DrawString($"{model.TotalNet.ToString($"N{decimales}")}", _fontSmall, Brushes.Black, GetRectangle(rightTicket.X + 450, (int)yPos, 65, (int)mediumFontHeight), _rightFormat);

            yPos += mediumFontHeight;
            e.Graphics.DrawLine(_penBlack, leftTicket.X, yPos, leftTicket.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, yPos, rightTicket.Right, yPos);
            yPos += 5;

            e.Graphics.DrawString($"{Lang.Total.ToUpper()}: ", _fontSmallBold, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{Lang.Total.ToUpper()}: ", _fontSmallBold, Brushes.Black, rightTicket.X + 10, yPos);

            // The total is rounded to the note's decimals before being put into words, then passed
            // through RemoveDiacritics, so the words carry no accents.
            string str2 = StringHelper.RemoveDiacritics(_numaletService.ToNumaLet(decimal.Round(model.TotalNet, decimales), "", "con", false, false, false, decimales));
            // The sentence "Son <money>: <words>." is passed through ChunkRight with 160 and
            // WordWrap with 80, and only its first two lines are drawn below.
            var lines = StringHelper.WordWrap(StringHelper.ChunkRight($"Son {model.MoneyName}: {str2}. ", 160, ' '), 80);

            // The first line starts at X+55, after the bold TOTAL label; the second line at X+15
            // starts further left.
            e.Graphics.DrawString($"{lines[0]}", _fontSmall, Brushes.Black, leftTicket.X + 55, yPos);
            e.Graphics.DrawString($"{lines[0]}", _fontSmall, Brushes.Black, rightTicket.X + 55, yPos);
            // The net total is repeated in bold, right-aligned under the subtotal column and 5
            // units lower than the words.
            e.Graphics.DrawString($"{model.TotalNet.ToString($"N{decimales}")}", _fontSmallBold, Brushes.Black, GetRectangle(leftTicket.X + 450, (int)yPos + 5, 65, (int)mediumFontHeight), _rightFormat);
            e.Graphics.DrawString($"{model.TotalNet.ToString($"N{decimales}")}", _fontSmallBold, Brushes.Black, GetRectangle(rightTicket.X + 450, (int)yPos + 5, 65, (int)mediumFontHeight), _rightFormat);


            yPos += smallFontHeight;
            e.Graphics.DrawString($"{lines[1]}", _fontSmall, Brushes.Black, leftTicket.X + 15, yPos);
            e.Graphics.DrawString($"{lines[1]}", _fontSmall, Brushes.Black, rightTicket.X + 15, yPos);


            yPos += smallFontHeight;
            e.Graphics.DrawLine(_penBlack, leftTicket.X, yPos, leftTicket.Right, yPos);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, yPos, rightTicket.Right, yPos);
            yPos += 2;

            // The heading and the legal text below are fixed Spanish strings, not taken from Lang,
            // so they do not change with the UI language.
            e.Graphics.DrawString($"PAGARE A LA ORDEN", _fontMedium, Brushes.Black, leftTicket.X + 15, yPos);
            e.Graphics.DrawString($"PAGARE A LA ORDEN", _fontMedium, Brushes.Black, rightTicket.X + 15, yPos);

            yPos += 12;

            // Each string is one printed line; the breaks are fixed in the text, and nothing wraps
            // them to the ticket width.
            var texts = new List<string>(5)
            {
                "Recibí conforme las mercaderías detalladas en esta nota y pagaré el importe consignado al vencimiento en el plazo señalado. La falta de pago de",
                "esta factura a su vencimiento constituirá la mora al deudor y generará en forma automática todos los intereses correspondientes y las tasas de los",
                "mismos serán fijadas según las máximas permitidas por las leyes.El único comprobante de cancelación de la Nota a Crédito constituye nuestro",
                "Recibo Oficial en el que deberá consignar el número de nota cancelada.La devolución y reclamos de las mercaderías detalladas en esta Nota serán",
                "atendidas dentro de las 48 horas.Gracias por su preferencia."
            };

            yPos += 3;

            // GetHeight without a Graphics gives the font's line height; subtracting 2 tightens
            // the spacing of the five legal lines.
            var heightCalibri = _fontCalibri.GetHeight() - 2;
            foreach (var item in texts)
            {
                e.Graphics.DrawString($"{item}", _fontCalibri, Brushes.Black, leftTicket.X + 5, yPos);
                e.Graphics.DrawString($"{item}", _fontCalibri, Brushes.Black, rightTicket.X + 5, yPos);
                yPos += heightCalibri;
            }

            yPos += smallFontHeight;

            // Each ticket's signature area is split into four equal columns; a width of 517 gives
            // quarters of 129 units.
            var cuarto = rightTicket.Width / 4;
            var cuarto1 = leftTicket.Width / 4;

            e.Graphics.DrawString($"{model.AuthorizingOfficer}", _fontSmall, Brushes.Black, leftTicket.X + 10, yPos);
            e.Graphics.DrawString($"{model.AuthorizedStaff}", _fontSmall, Brushes.Black, leftTicket.X + 10 + cuarto1, yPos);
            e.Graphics.DrawString($"{model.AuthorizingOfficer}", _fontSmall, Brushes.Black, rightTicket.X + 10, yPos);
            e.Graphics.DrawString($"{model.AuthorizedStaff}", _fontSmall, Brushes.Black, rightTicket.X + 10 + cuarto1, yPos);

            yPos += smallFontHeight;
            var text = new string[] { "AUTORIZADO POR", "RETIRADO POR", "ACLARACION Y FIRMA", "CEDULA DE IDENTIDAD" };

            // These four boxes sit one small-font line below the names; each gets a rule across
            // its top, inset 10 on each side, and a centred caption inside.
            var rectangles1 = new[]
            {
                GetRectangle(leftTicket.X, (int)yPos, cuarto1, (int)smallFontHeight),
                GetRectangle(leftTicket.X + cuarto1, (int)yPos, cuarto1, (int)smallFontHeight),
                GetRectangle(leftTicket.X + (cuarto1*2), (int)yPos, cuarto1, (int)smallFontHeight),
                GetRectangle(leftTicket.X + (cuarto1*3), (int)yPos, cuarto1, (int)smallFontHeight)
            };

            var rectangles2 = new[]
            {
                GetRectangle(rightTicket.X, (int)yPos, cuarto, (int)smallFontHeight),
                GetRectangle(rightTicket.X + cuarto, (int)yPos, cuarto, (int)smallFontHeight),
                GetRectangle(rightTicket.X + (cuarto*2), (int)yPos, cuarto, (int)smallFontHeight),
                GetRectangle(rightTicket.X + (cuarto*3), (int)yPos, cuarto, (int)smallFontHeight)
            };

            var _stringFormat2 = new StringFormat
            {
                Alignment = StringAlignment.Center,
                LineAlignment = StringAlignment.Center
            };

            // Captions are paired with the boxes by index, so the order of the text array sets
            // which caption appears in which column.
            for (int i = 0; i < 4; i++)
            {
                e.Graphics.DrawLine(_penBlack, rectangles1[i].X + 10, rectangles1[i].Y, rectangles1[i].Right - 10, rectangles1[i].Y);
                e.Graphics.DrawLine(_penBlack, rectangles2[i].X + 10, rectangles2[i].Y, rectangles2[i].Right - 10, rectangles2[i].Y);
                e.Graphics.DrawString($"{text[i]}", _fontCalibri, Brushes.Black, rectangles1[i], _stringFormat2);
                e.Graphics.DrawString($"{text[i]}", _fontCalibri, Brushes.Black, rectangles2[i], _stringFormat2);
            }

            // Footer images are drawn at 70 by 26 units with a 2-unit gap, scaling the 100 by 50
            // thumbnails again.
            var imagePaint = 70;
            var altoPaint = 26;
            var separetor = 2;
            var saltoPaint = 0;
            // The footer is anchored to the ticket bottom rather than to yPos: a rule 35 units
            // above it, images 4 units lower, so images end 5 units above the frame.
            var posY = leftTicket.Bottom - 35;

            e.Graphics.DrawLine(_penBlack, leftTicket.X, posY, leftTicket.Right, posY);
            e.Graphics.DrawLine(_penBlack, rightTicket.X, posY, rightTicket.Right, posY);
            posY += 4;

            // The first image sits at X+8 and each later one 72 units further right: with all
            // present, Image7 starts at 8 + 6 * 72 = 440 and ends at 510.
            if (Image1 != null)
            {
                saltoPaint += 8;
                e.Graphics.DrawImage(Image1, leftTicket.X + saltoPaint, posY, imagePaint, altoPaint);
                e.Graphics.DrawImage(Image1, rightTicket.X + saltoPaint, posY, imagePaint, altoPaint);
            }

            if (Image2 != null)
            {
                // Slots are not fixed: when Image1 is null, saltoPaint is still 0 here, so Image2
                // lands at 72 instead of 80.
                saltoPaint += imagePaint + separetor;
                e.Graphics.DrawImage(Image2, leftTicket.X + saltoPaint, posY, imagePaint, altoPaint);
                e.Graphics.DrawImage(Image2, rightTicket.X + saltoPaint, posY, imagePaint, altoPaint);
            }

            if (Image3 != null)
            {
                saltoPaint += imagePaint + separetor;
                e.Graphics.DrawImage(Image3, leftTicket.X + saltoPaint, posY, imagePaint, altoPaint);
                e.Graphics.DrawImage(Image3, rightTicket.X + saltoPaint, posY, imagePaint, altoPaint);
            }

            if (Image4 != null)
            {
                saltoPaint += imagePaint + separetor;
                e.Graphics.DrawImage(Image4, leftTicket.X + saltoPaint, posY, imagePaint, altoPaint);
                e.Graphics.DrawImage(Image4, rightTicket.X + saltoPaint, posY, imagePaint, altoPaint);
            }

            if (Image5 != null)
            {
                saltoPaint += imagePaint + separetor;
                e.Graphics.DrawImage(Image5, leftTicket.X + saltoPaint, posY, imagePaint, altoPaint);
                e.Graphics.DrawImage(Image5, rightTicket.X + saltoPaint, posY, imagePaint, altoPaint);
            }

            if (Image6 != null)
            {
                saltoPaint += imagePaint + separetor;
                e.Graphics.DrawImage(Image6, leftTicket.X + saltoPaint, posY, imagePaint, altoPaint);
                e.Graphics.DrawImage(Image6, rightTicket.X + saltoPaint, posY, imagePaint, altoPaint);
            }

            if (Image7 != null)
            {
                saltoPaint += imagePaint + separetor;
                e.Graphics.DrawImage(Image7, leftTicket.X + saltoPaint, posY, imagePaint, altoPaint);
                e.Graphics.DrawImage(Image7, rightTicket.X + saltoPaint, posY, imagePaint, altoPaint);
            }

            // A note with more than 26 lines takes another sheet for its next lines.
            detailsIndex += itemRows;
            if (detailsIndex < details.Count)
            {
                e.HasMorePages = true;
                return;
            }
            // The line cursor is reset before the next note, so every note starts its grid at its
            // first line.
            detailsIndex = 0;
            preSalesIndex++;

            // After the last note HasMorePages is set to false explicitly and the print run ends;
            // the indexes stay at their final values until the next BeginPrint.
            if (preSalesIndex < preSales.Count)
            {
                e.HasMorePages = true;
            }
            else
            {
                e.HasMorePages = false;
            }
        }

    }
}
