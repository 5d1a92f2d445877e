/*
 * Builds the printed and PDF forms of a sale record: fixed-width text lines for character
 * printers, and an internal-control PDF file. Each public Print method asks a private Generate
 * method for one list of lines per sale. It adds blank lines after each sale and again at the end,
 * joins everything with Environment.NewLine and sends that single string to the named printer
 * through RawPrinterHelper. The Generate methods lay out columns by padding, truncating or
 * centring every field to a fixed width, and the invoice body also places fields by counted
 * leading spaces. The injected variable service supplies the credit-sale operation type and the
 * number of item rows, and the numalet service spells the total in words.
 */
using Freedom.Core.CoreInterface;
using Freedom.Report.BaseReport;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using iText.Kernel.Geom;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace Freedom.Report.ReportImplement;

/// <summary>
/// Implements ISaleReport on top of BasePdfReports, whose control strings, cell helpers and
/// _fileService this class uses without defining them.
/// </summary>
public class SaleReport : BasePdfReports, ReportInterface.ISaleReport
{
    /// <summary>
    /// Read only in GenerateInvoiceBody, for the credit-sale operation type id and for
    /// MaxItemInSale, which sets how many item rows the form has.
    /// </summary>
    private readonly IVariableService _variableService;
    /// <summary>
    /// Turns the rounded total into words for the invoice body and both ticket layouts.
    /// </summary>
    private readonly INumaletService _numaletService;
    /// <summary>
    /// Every PDF call reuses this one name, so the file service resolves each new PDF to the same
    /// path.
    /// </summary>
    private readonly string _fileName = "SaleInvoiceReport.pdf";

    public SaleReport(IVariableService variableService, INumaletService numaletService)
    {
        _variableService = variableService;
        _numaletService = numaletService;
    }

    /// <summary>
    /// Prints a single sale on the pre-printed invoice form.
    /// </summary>
    public void PrintSaleMatrixInvoice(string printerName, SaleRPT rpt)
    {
        try
        {
            var data = new List<string>();
            data.AddRange(GenerateInvoiceBody(rpt));
            // Adds 17 blank lines, the same trailing feed as the list overload gives one sale (5
            // after the sale plus 12 at the end).
            for (var i = 0; i < 17; i++) data.Add(""); //Cutting and Detached
            RawPrint.RawPrinterHelper.SendStringToPrinter(printerName, string.Join(Environment.NewLine, data.ToArray()));
        }
        catch (Exception e)
        {
            // Any failure, whether in building the lines or in sending them, reaches the caller as
            // a plain Exception that carries only the original message.
            throw new Exception(e.Message);
        }
    }

    /// <summary>
    /// Prints several sales one after another on the invoice form as one print job. An empty list
    /// still sends the 12 trailing blank lines.
    /// </summary>
    public void PrintSaleMatrixInvoice(string printerName, List<SaleRPT> rpt)
    {
        try
        {
            var data = new List<string>();
            foreach (var itemRpt in rpt)
            {
                data.AddRange(GenerateInvoiceBody(itemRpt));
                // Five blank lines keep each invoice apart from the next.
                for (var i = 0; i < 5; i++) data.Add("");
            }

            for (var i = 0; i < 12; i++) data.Add(""); //Cutting and Detached
            RawPrint.RawPrinterHelper.SendStringToPrinter(printerName, string.Join(Environment.NewLine, data.ToArray()));
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }

    /// <summary>
    /// Prints several sales as 48-column thermal tickets in one job, with the same 5-line gap
    /// between sales and a 12-line final feed.
    /// </summary>
    public void PrintSaleTicketThermal48Col(string printerName, List<SaleRPT> rpt)
    {
        try
        {
            var data = new List<string>();
            foreach (var itemRpt in rpt)
            {
                data.AddRange(GenerateSaleTicketThermal48Col(itemRpt));
                for (var i = 0; i < 5; i++) data.Add("");
            }

            for (var i = 0; i < 12; i++) data.Add(""); //Cutting and Detached
            RawPrint.RawPrinterHelper.SendStringToPrinter(printerName, string.Join(Environment.NewLine, data.ToArray()));
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }

    /// <summary>
    /// Prints several sales as 40-column matrix tickets. Here the final feed is only 5 lines, so
    /// the last ticket is followed by 10 blank lines in all.
    /// </summary>
    public void PrintSaleTicketMatrix40Col(string printerName, List<SaleRPT> rpt)
    {
        try
        {
            var data = new List<string>();
            foreach (var itemRpt in rpt)
            {
                data.AddRange(GenerateSaleTicketMatrix40Col(itemRpt));
                for (var i = 0; i < 5; i++) data.Add("");
            }

            for (var i = 0; i < 5; i++) data.Add(""); //Cutting and Detached
            RawPrint.RawPrinterHelper.SendStringToPrinter(printerName, string.Join(Environment.NewLine, data.ToArray()));
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }

    /// <summary>
    /// Prints several sales in the 80-column internal-control layout, with the same spacing as the
    /// invoice list overload.
    /// </summary>
    public void PrintSaleMatrixInternalControl(string printerName, List<SaleRPT> rpt)
    {
        try
        {
            var data = new List<string>();
            foreach (var itemRpt in rpt)
            {
                data.AddRange(GenerateSaleMatrixInternalControl(itemRpt));
                for (var i = 0; i < 5; i++) data.Add("");
            }

            for (var i = 0; i < 12; i++) data.Add(""); //Cutting and Detached
            RawPrint.RawPrinterHelper.SendStringToPrinter(printerName, string.Join(Environment.NewLine, data.ToArray()));
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }

    /// <summary>
    /// Writes the internal-control document for one sale as a PDF and returns the full path of the
    /// file.
    /// </summary>
    public string GeneratePrintSaleInternalControlPDF(SaleRPT rpt)
    {
        _fileService.ResetFilePath(_fileName);
        var pdfDestination = _fileService.GetFullPath(_fileName);
        // The writer is disposed when the method returns. The document is closed before that, at
        // the end, which finishes the file.
        using var pdfWriter = new iText.Kernel.Pdf.PdfWriter(pdfDestination);
        var pdfDocument = new iText.Kernel.Pdf.PdfDocument(pdfWriter);
        var document = new Document(pdfDocument);

        // Despite its name, this value is only the top margin. SetMargins takes top, right, bottom
        // and left, giving 20, 20, 50 and 20 points.
        var availableWidth = 20f;
        document.SetMargins(availableWidth, 20f, 50f, 20f);
        
        //Table Base
        var colWidthBase = UnitValue.CreatePercentArray(new[] { 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f, 1f });
        // All content goes into this 12-column base table. Every row's column spans must add up to
        // 12 to fill a row.
        var tableBase = new Table(colWidthBase).UseAllAvailableWidth();
        
        //Table Company
        var tblCompany = new Table(UnitValue.CreatePercentArray(1)).UseAllAvailableWidth();
        tblCompany.AddCell(CellLeft(0, 0, rpt.CompanyName, 18, 10).SetPaddingBottom(5f).SetPaddingTop(0f));
        tblCompany.AddCell(CellLeft(0, 0, rpt.CompanyAddress.GetSubString(50), 10, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblCompany.AddCell(CellLeft(0, 0, rpt.CompanyCity + " " + rpt.CompanyState, 10, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblCompany.AddCell(CellLeft(0, 0, rpt.CompanyCountry, 10, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblCompany.AddCell(CellLeft(0, 0, rpt.CompanyPhoneNumber, 10, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        // The company block spans 3 rows and 7 columns, and the resume block beside it spans 3
        // rows and 5, so together they fill the 12 columns.
        tableBase.AddCell(new Cell(3, 7).Add(tblCompany).SetMarginRight(10f).SetBorder(Border.NO_BORDER));

        //Table Sale Resume
        var tblSaleResume = new Table(UnitValue.CreatePercentArray(1)).UseAllAvailableWidth();
        tblSaleResume.AddCell(CellCenter(2, 0, "CONTROL INTERNO", 12, 10).SetPaddingBottom(5f).SetPaddingTop(0f));
        // The sale Id is padded to ten digits, so Id 42 prints as "Nro.0000000042".
        tblSaleResume.AddCell(CellCenter(0, 0, "Nro." + rpt.Id.ToString("0000000000"), 12, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblSaleResume.AddCell(CellCenter(0, 0, "Condicion: " + rpt.OperationTypeName, 10, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblSaleResume.AddCell(CellCenter(0, 0, "Moneda: " + rpt.MoneyName, 10, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblSaleResume.AddCell(CellCenter(0, 0, "Usuario: " + rpt.UserName, 8, 10).SetPaddingBottom(0f).SetPaddingTop(5f));
        tableBase.AddCell(new Cell(3, 5).Add(tblSaleResume).SetBorder(Border.NO_BORDER));
        
        //Table Sale Customer
        var tblCustomer = new Table(UnitValue.CreatePercentArray(new[] { 3f, 1f })).UseAllAvailableWidth();
        // The sale date is converted with ToDateTimeLocal and shown as a long date, whose wording
        // depends on the current culture.
        tblCustomer.AddCell(CellLeft(0, 2, "Fecha: " + rpt.SalesDate.ToDateTimeLocal().ToLongDateString(), 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblCustomer.AddCell(CellLeft(0, 0, "Cliente: " + rpt.CustomerName, 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblCustomer.AddCell(CellLeft(0, 0, "Ruc: " + rpt.CustomerRuc, 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblCustomer.AddCell(CellLeft(0, 0, "Direccion: " + rpt.CustomerAddress, 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        tblCustomer.AddCell(CellLeft(0, 0, "Telefono: " + rpt.CustomerPhone, 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        // The customer block spans all 12 columns, with rules above and below it.
        tableBase.AddCell(new Cell(5, 12).Add(tblCustomer).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1f)).SetBorderBottom(new SolidBorder(1f)));

        //Table Sale Details
        tableBase.AddCell(CellLeft(0, 2, "Codigo", 9, 10).SetBorder(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        // The second arguments in this header row, 2 + 3 + 1 + 2 + 2 + 2, add up to the 12 base
        // columns. The detail rows below use the same spans.
        tableBase.AddCell(CellLeft(0, 3, "Descripcion", 9, 10).SetBorder(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        tableBase.AddCell(CellLeft(0, 1, "Cantidad", 9, 10).SetBorder(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        tableBase.AddCell(CellRight(0, 2, "Precio", 9, 10).SetBorder(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        tableBase.AddCell(CellRight(0, 2, "Descuento", 9, 10).SetBorder(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        tableBase.AddCell(CellRight(0, 2, "SubTotal", 9, 10).SetBorder(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        foreach (var saleDetail in rpt.SaleDetails)
        {
            var netPrice = saleDetail.NetPrice;
            // The subtotal is net price times quantity. The discount is printed in its own column
            // and not subtracted, so 12,500 × 2 gives 25,000 whatever the discount is.
            var total = netPrice * saleDetail.Quantity;
            // Code and description are fitted to 14 and 20 characters so they stay inside their
            // cells.
            tableBase.AddCell(CellLeft(0, 2, saleDetail.Code.ChunkRight(14), 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
            tableBase.AddCell(CellLeft(0, 3, saleDetail.Description.ChunkRight(20), 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
            tableBase.AddCell(CellRight(0, 1, saleDetail.Quantity.ToString("N2"), 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
            tableBase.AddCell(CellRight(0, 2, netPrice.ToString("N2"), 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
            tableBase.AddCell(CellRight(0, 2, saleDetail.Discount.ToString("N2"), 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
            tableBase.AddCell(CellRight(0, 2, total.ToString("N2"), 9, 10).SetPaddingBottom(0f).SetPaddingTop(0f));
        }

        //Table Total
        tableBase.AddCell(CellRight(0, 10, "Total:", 10, 10).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        // The total is rpt.TotalNet as given, not a sum of the rows above.
        tableBase.AddCell(CellRight(0, 2, rpt.TotalNet.ToString("N2"), 10, 10).SetBorder(Border.NO_BORDER).SetBorderTop(new SolidBorder(1f)).SetPaddingBottom(0f).SetPaddingTop(0f));
        // The table is added in one call after it is fully built, and Close then flushes the PDF
        // to pdfDestination.
        document.Add(tableBase);
        document.Close();
        
        return pdfDestination;
    }
    
    
    /// <summary>
    /// Builds one 48-column thermal ticket: heading, invoice data, customer, two lines per item,
    /// total in figures and words, a tax summary, and closing text.
    /// </summary>
    private List<string> GenerateSaleTicketThermal48Col(SaleRPT rpt)
    {
        // decimalPlaces sets every amount format below. For example, 2 gives "N2" and 0 gives
        // "N0", so 25000 prints as 25,000 with the current culture's separators.
        var decimalPlaces = rpt.DecimalPlaces;
        var lengthColumn = 48;
        var data = new List<string>();
        // The printer control strings from the base class come first so that they reach the
        // printer before any text.
        data.Add(ePrintInitialize);
        data.Add(eLineSpaceThermal);
        
        data.Add(Helpers.CenterInRow(rpt.CompanyName, lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("RUC 0000000-0", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.ShopName), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.CompanyAddress), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.CompanyCity), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.CompanyState), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(Lang.PhoneNumber) + "-" + rpt.CompanyPhoneNumber, lengthColumn, ' '));
        data.Add(" ");
        data.Add(Helpers.CenterInRow("*** FACTURA ***", lengthColumn, ' '));
        // Invoice is nullable. A missing number prints as 000-000-0000000, and 10010000123 prints
        // as 001-001-0000123.
        data.Add(Helpers.RemoveDiacritics(Lang.Number) + ": " + rpt.Invoice.GetValueOrDefault().ToString("000-000-0000000"));
        data.Add(Helpers.RemoveDiacritics(Lang.condition) + ": " + rpt.OperationTypeName);
        data.Add(Helpers.RemoveDiacritics(Lang.stamped) + ": 0000000000");
        data.Add("Validez: 00/00/0000 AL 00/00/0000");
        data.Add("-".RepeatStr(lengthColumn));
        
        // SalesDate is formatted as stored here, with no conversion to local time, unlike the
        // invoice body and the PDF.
        data.Add(Helpers.RemoveDiacritics(Lang.Date) + ": " + rpt.SalesDate.ToString("dd/MM/yyyy") + "  HORA:" + rpt.SalesDate.ToString("HH:mm:ss"));
        // Truncate keeps each customer line within the 48 columns.
        data.Add((Helpers.RemoveDiacritics(Lang.Customer) + ": " + rpt.CustomerName).Truncate(lengthColumn));
        data.Add(("RUC: " + rpt.CustomerRuc).Truncate(lengthColumn));
        // The account id is padded to six digits, so 57 gives "000057-" followed by the account
        // name.
        data.Add((Helpers.RemoveDiacritics(Lang.CustomerAccount) + ": " + rpt.CustomerAccountId.ToString("000000") + "-" + rpt.CustomerAccount).Truncate(lengthColumn));
        data.Add((Helpers.RemoveDiacritics(Lang.Address) + ": " + rpt.CustomerAddress).Truncate(lengthColumn));
        data.Add((Helpers.RemoveDiacritics(Lang.PhoneNumber) + ": " + rpt.CustomerPhone).Truncate(lengthColumn));
        data.Add("-".RepeatStr(lengthColumn));
        
        // The header fields are 15 + 15 + 10 = 40 characters wide.
        data.Add(Helpers.RemoveDiacritics(Lang.Product).ChunkRight(15) + Helpers.RemoveDiacritics(Lang.Description).ChunkRight(15) + Helpers.RemoveDiacritics(Lang.Price).ChunkLeft(10));
        data.Add("-".RepeatStr(lengthColumn));
        
        foreach (var item in rpt.SaleDetails)
        {
            // The first line of an item is code (18) + space + description (30) = 49 characters,
            // which Truncate at 237 cuts to 48.
            var col1 = Helpers.RemoveDiacritics(item.Code).ChunkRight(18) + " " + Helpers.RemoveDiacritics(item.Description).ChunkRight(30);
            var col2 = item.NetPrice.ToString($"N{decimalPlaces}");
            var col3 = (item.NetPrice * item.Quantity).ToString($"N{decimalPlaces}");
            var col4 = item.Quantity.ToString("N2");
            // The second line is a two-digit rate with "%" (3), then quantity (13), unit price
            // (15) and line total (17), which is 48 columns. A 10% item starts with "10%".
            var col5 = item.TaxRate.ToString("00") + "%" + col4.ChunkLeft(13) + col2.ChunkLeft(15) + col3.ChunkLeft(17);
            data.Add(col1.Truncate(lengthColumn));
            data.Add(col5.Truncate(lengthColumn));
        }
        data.Add("-".RepeatStr(lengthColumn));
        // The total is rounded to decimalPlaces before it is spelled out, so the words match the
        // figure printed on the next line.
        var totalLetter = _numaletService.ToNumaLet(decimal.Round(rpt.TotalNet, decimalPlaces), "", "con", false, false, false, decimalPlaces).RemoveDiacritics();
        data.Add($"{Helpers.RemoveDiacritics(Lang.Total)}: {rpt.MoneyName} {rpt.TotalNet.ToString($"N{decimalPlaces}")}".ChunkLeft(lengthColumn));
        data.Add("-".RepeatStr(lengthColumn));
        // The phrase is padded or cut to 120 characters and wrapped at the column width. Only the
        // first three wrapped lines are printed, and a null entry becomes an empty line.
        var letters = ($"SON {rpt.MoneyName}: {totalLetter}. ").ChunkRight(120).WordWrap(lengthColumn);
        data.Add(letters[0] ?? "");
        data.Add(letters[1] ?? "");
        data.Add(letters[2] ?? "");
        data.Add("");
        data.Add(Helpers.CenterInRow("LIQUIDACION DEL I.V.A", lengthColumn, '-') ?? "");
        // Tax is per-unit TaxValue times quantity. Rates above 0 and below 10 count as 5%, and 10
        // or more as 10%. For example, TaxValue 476 × 3 adds 1,428 to the 5% line. Zero-rate items
        // enter only the overall total.
        var totalTax5 = rpt.SaleDetails.Where(x => x.TaxRate > 0 && x.TaxRate < 10).Sum(x => x.TaxValue * x.Quantity);
        var totalTax10 = rpt.SaleDetails.Where(x => x.TaxRate >= 10).Sum(x => x.TaxValue * x.Quantity);
        var totalTax = rpt.SaleDetails.Sum(x => x.TaxValue * x.Quantity);
        // Label (20) + amount (28) fills the 48 columns.
        data.Add(("Total I.V.A 5%".ChunkRight(20) + totalTax5.ToString($"N{decimalPlaces}").ChunkLeft(28)));
        data.Add(("Total I.V.A 10%".ChunkRight(20) + totalTax10.ToString($"N{decimalPlaces}").ChunkLeft(28)));
        data.Add(("Total I.V.A ".ChunkRight(20) + totalTax.ToString($"N{decimalPlaces}").ChunkLeft(28)));
        data.Add("-".RepeatStr(lengthColumn));
        data.Add((Helpers.RemoveDiacritics(Lang.Box) + ": " + rpt.BoxName).Truncate(lengthColumn));
        data.Add(("CAJERO/A: " + rpt.UserName).Truncate(lengthColumn));
        data.Add("-".RepeatStr(lengthColumn));
        data.Add("");
        data.Add(Helpers.CenterInRow("Consulte la validez de esta Factura", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("Electronica con el numero CDC", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("impreso abajo en:", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("https://ekuatia.set.gov.py/consultas", lengthColumn, ' '));
        var cdc = "0000-0000-0000-0000-0000-0000-0000-0000-0000-0000-0000";
        data.Add(cdc ?? "");
        data.Add(Helpers.CenterInRow("ESTE DOCUMENTO ES UNA REPRESENTACION", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("GRAFICA DEL DOCUMENTO ELECTRONICO (XML)", lengthColumn, ' '));
        data.Add("");
        data.Add("-".RepeatStr(lengthColumn));
        // The ticket ends with this copy label. The caller adds the blank feed lines after it.
        data.Add("Original: Cliente");
        return data;
    }

    /// <summary>
    /// Builds the text for a pre-printed invoice form. Each field sits where the form expects it,
    /// by counted spaces and fixed widths, so changing any count moves every field after it on that
    /// line.
    /// </summary>
    private List<string> GenerateInvoiceBody(SaleRPT rpt)
    {
        var decimalPlaces = rpt.DecimalPlaces;
        // With the 39-space offset, the X lands 13 columns further left than for a credit sale,
        // which uses 52 spaces.
        var markerOffset = 39;
        if (rpt.OperationTypeId == _variableService.SaleSettingRTO.OperTypeIdCreditSale) markerOffset = 52;

        var data = new List<string>();
        data.Add(ePrintInitialize);
        data.Add(ePrintFontSize12Cpi);
        // Seven blank lines move the first field down to its row on the form.
        data.Add("");
        data.Add("");
        data.Add("");
        data.Add("");
        data.Add("");
        data.Add("");
        data.Add("");
        // The date starts after 23 spaces. 23 + 12 + 10 + "HORA: " (6) + 6 = 57, so the X falls at
        // column 97 with offset 39 and at column 110 with offset 52. The time is converted with
        // ToLocalTime.
        data.Add($"{" ".RepeatStr(23)}{rpt.SalesDate.ToLocalTime().ToShortDateString().ChunkRight(12)}{" ".RepeatStr(10)}HORA: {rpt.SalesDate.ToLocalTime().ToString("HH:mm").ChunkRight(6)}{" ".RepeatStr(markerOffset)}X");
        data.Add($"{" ".RepeatStr(52)}{rpt.Invoice.GetValueOrDefault().ToString("000-000-0000000")}");
        data.Add($"{" ".RepeatStr(29)}{rpt.CustomerName.ChunkRight(28)} CC: {rpt.CustomerAccount.ChunkRight(10)}     {Lang.User}:{rpt.UserName.ChunkRight(20)}");
        data.Add($"{" ".RepeatStr(13)}{rpt.CustomerRuc.ChunkRight(12)}        {Lang.Box}: {rpt.BoxId.ToString("0000")} {rpt.BoxName.ChunkRight(20)}");
        data.Add("");
        data.Add($"{" ".RepeatStr(18)}{rpt.CustomerAddress.ChunkRight(55)}  {rpt.CustomerPhone.ChunkRight(23)}   {rpt.Id.ToString("000000000")}");
        data.Add("");
        data.Add("");
        data.Add("");

        // The list lets ElementAtOrDefault pick a detail by row index.
        var details = rpt.SaleDetails.ToList();
        // The form always gets exactly maxItemInSale item lines, with blank lines for unused rows,
        // so the totals below land on the same form line whatever the item count. Details past
        // this count get no row, while the totals still sum every detail.
        var maxItemInSale = _variableService.SaleSettingRTO.MaxItemInSale;

        for (var i = 0; i < maxItemInSale; i++)
        {
            var line = "";
            var detail = details.ElementAtOrDefault(i);
            if (detail is not null)
            {
                var totalRow = detail.NetPrice * detail.Quantity;

                var aliquot = "";
                var lenghtAliquot = 13;
                // The gap and width put the line total under the column for its rate. Its right
                // edge ends 10, 24 (8 + 16) or 37 (21 + 16) characters after the price for rates
                // 0, 5 and 10. Any other rate keeps no gap and a width of 13.
                switch (detail.TaxRate)
                {
                    case 0:
                        aliquot = " ".RepeatStr(0);
                        lenghtAliquot = 10;
                        break;
                    case 5:
                        aliquot = " ".RepeatStr(8);
                        lenghtAliquot = 16;
                        break;
                    case 10:
                        aliquot = " ".RepeatStr(21);
                        lenghtAliquot = 16;
                        break;
                }

                // Before the gap, the line is 5 + 13 (code) + 6 (quantity, one decimal) + 2 + 38
                // (description) + 10 (price) = 74 characters.
                line = $"{" ".RepeatStr(5)}{detail.Code.ChunkRight(13)}{detail.Quantity.ToString("N1").ChunkLeft(6)}  {detail.Description.ChunkRight(38)}{detail.NetPrice.ToString($"N{decimalPlaces}").ChunkLeft(10)}{aliquot}{totalRow.ToString($"N{decimalPlaces}").ChunkLeft(lenghtAliquot)}";
            }

            data.Add(line);
        }

        data.Add("");

        // The taxable totals use the same rate buckets as the tax totals, and include a zero-rate
        // column. They are placed after 70 spaces in fields of 14, 14 and 13.
        var totalTaxable0 = rpt.SaleDetails.Where(x => x.TaxRate == 0).Sum(x => x.NetPrice * x.Quantity);
        var totalTaxable5 = rpt.SaleDetails.Where(x => x.TaxRate > 0 && x.TaxRate < 10).Sum(x => x.NetPrice * x.Quantity);
        var totalTaxable10 = rpt.SaleDetails.Where(x => x.TaxRate >= 10).Sum(x => x.NetPrice * x.Quantity);
        data.Add($"{" ".RepeatStr(70)}{totalTaxable0.ToString($"N{decimalPlaces}").ChunkLeft(14)}{totalTaxable5.ToString($"N{decimalPlaces}").ChunkLeft(14)}{totalTaxable10.ToString($"N{decimalPlaces}").ChunkLeft(13)}");
        data.Add("");

        var totalLetter = _numaletService.ToNumaLet(decimal.Round(rpt.TotalNet, decimalPlaces), "", "con", false, false, false, decimalPlaces).RemoveDiacritics();
        // The words are padded or cut to 150 characters with '*' as filler and wrapped at 50. The
        // first piece shares a line with the total, and the next two are joined on the following
        // line.
        var letters = ($"Son {rpt.MoneyName}: {totalLetter}. ").ChunkRight(150, '*').WordWrap(50);

        // 35 spaces + 50 characters of words + 10 spaces put the 16-wide total at columns 96 to
        // 111.
        data.Add($"{" ".RepeatStr(35)}{letters[0].ChunkRight(50)}{" ".RepeatStr(10)}{rpt.TotalNet.ToString($"N{decimalPlaces}").ChunkLeft(16)}");
        data.Add($"{" ".RepeatStr(6)}{letters[1]}{letters[2]}");
        data.Add($"{" ".RepeatStr(6)}");
        
        // Same rate buckets as the ticket tax summary, placed at the form's three tax positions.
        var totalTax5 = rpt.SaleDetails.Where(x => x.TaxRate > 0 && x.TaxRate < 10).Sum(x => x.TaxValue * x.Quantity);
        var totalTax10 = rpt.SaleDetails.Where(x => x.TaxRate >= 10).Sum(x => x.TaxValue * x.Quantity);
        var totalTax = rpt.SaleDetails.Sum(x => x.TaxValue * x.Quantity);
        data.Add($"{" ".RepeatStr(25)}{totalTax5.ToString($"N{decimalPlaces}").ChunkLeft(14)}{" ".RepeatStr(12)}{totalTax10.ToString($"N{decimalPlaces}").ChunkLeft(14)}{" ".RepeatStr(20)}{totalTax.ToString($"N{decimalPlaces}").ChunkLeft(14)}");
        data.Add("");
        data.Add("");
        data.Add("");
        // The two names are each fitted to 25 characters on the form's last used line.
        data.Add($"{" ".RepeatStr(8)}{rpt.AuthorizingOfficer.ChunkRight(25)}  {rpt.AuthorizedStaff.ChunkRight(25)}");
        return data;
    }

    /// <summary>
    /// Builds the 80-column text version of the internal-control document, with the same fields and
    /// column order as the PDF.
    /// </summary>
    private List<string> GenerateSaleMatrixInternalControl(SaleRPT rpt)
    {
        var decimalPlaces = rpt.DecimalPlaces;
        var lengthColumn = 80;
        var data = new List<string>();
        data.Add(ePrintInitialize);
        data.Add(ePrintFontSize12Cpi);

        // The company fills the left 50 columns and the document's heading the right 30, as the PDF internal control
        // puts them side by side.
        data.Add($"{rpt.CompanyName.ChunkRight(50)}{"CONTROL INTERNO".CenterInRow(30)}");
        data.Add($"{rpt.CompanyAddress.ChunkRight(50)}{("Nro." + rpt.Id.ToString("0000000000")).CenterInRow(30)}");
        data.Add($"{(rpt.CompanyCity + " " + rpt.CompanyState).ChunkRight(50)}{("Condicion: " + rpt.OperationTypeName).CenterInRow(30)}");
        data.Add($"{rpt.CompanyCountry.ChunkRight(50)}{("Moneda: " + rpt.MoneyName).CenterInRow(30)}");
        data.Add($"{rpt.CompanyPhoneNumber.ChunkRight(50)}{("Usuario: " + rpt.UserName).CenterInRow(30)}");
        data.Add("-".RepeatStr(lengthColumn));
        // As in the PDF, the date goes through ToDateTimeLocal, here printed as a short date and
        // hour.
        data.Add($"Fecha: {rpt.SalesDate.ToDateTimeLocal().ToShortDateString()}  HORA: {rpt.SalesDate.ToDateTimeLocal():HH:mm}");
        // Customer fields take 55 + 25 = 80 columns.
        data.Add($"{("Cliente: " + rpt.CustomerName).ChunkRight(55)}{("Ruc: " + rpt.CustomerRuc).ChunkRight(25)}");
        data.Add($"{("Direccion: " + rpt.CustomerAddress).ChunkRight(55)}{("Telefono: " + rpt.CustomerPhone).ChunkRight(25)}");
        data.Add("-".RepeatStr(lengthColumn));

        // The detail columns are 14 + 27 + 8 + 10 + 10 + 11 = 80 characters.
        data.Add($"{"Codigo".ChunkRight(14)}{"Descripcion".ChunkRight(27)}{"Cantidad".ChunkLeft(8)}{"Precio".ChunkLeft(10)}{"Descuento".ChunkLeft(10)}{"SubTotal".ChunkLeft(11)}");
        data.Add("-".RepeatStr(lengthColumn));
        foreach (var detail in rpt.SaleDetails)
        {
            // As on the PDF internal control, the subtotal is net price times quantity and the discount is shown apart.
            var totalRow = detail.NetPrice * detail.Quantity;
            // 13 + 1 + 26 + 1 matches the 14- and 27-wide header columns, and the figures after
            // them match the 8, 10, 10 and 11 headings, so each row is 80 characters wide.
            data.Add($"{detail.Code.ChunkRight(13)} {detail.Description.ChunkRight(26)} {detail.Quantity.ToString("N2").ChunkLeft(8)}{detail.NetPrice.ToString($"N{decimalPlaces}").ChunkLeft(10)}{detail.Discount.ToString($"N{decimalPlaces}").ChunkLeft(10)}{totalRow.ToString($"N{decimalPlaces}").ChunkLeft(11)}");
        }
        data.Add("-".RepeatStr(lengthColumn));
        // ChunkLeft aligns the total to the right edge of the 80-column line.
        data.Add($"Total: {rpt.TotalNet.ToString($"N{decimalPlaces}")}".ChunkLeft(lengthColumn));

        return data;
    }

    /// <summary>
    /// Builds the 40-column matrix ticket. It has the same sections and rules as the 48-column
    /// thermal ticket, with narrower fields and the matrix line-spacing string.
    /// </summary>
    private List<string> GenerateSaleTicketMatrix40Col(SaleRPT rpt)
    {
        var decimalPlaces = rpt.DecimalPlaces;
        var lengthColumn = 40;
        var data = new List<string>();
        data.Add(ePrintInitialize);
        // The matrix spacing string replaces the thermal one that the 48-column ticket uses.
        data.Add(eLineSpaceMatrix);
        
        
        data.Add(Helpers.CenterInRow(rpt.CompanyName, lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("RUC 0000000-0", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.ShopName), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.CompanyAddress), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.CompanyCity), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(rpt.CompanyState), lengthColumn, ' '));
        data.Add(Helpers.CenterInRow(Helpers.RemoveDiacritics(Lang.PhoneNumber) + "-" + rpt.CompanyPhoneNumber, lengthColumn, ' '));
        data.Add(" ");
        data.Add(Helpers.CenterInRow("*** FACTURA ***", lengthColumn, ' '));
        data.Add(Helpers.RemoveDiacritics(Lang.Number) + ": " + rpt.Invoice.GetValueOrDefault().ToString("000-000-0000000"));
        data.Add(Helpers.RemoveDiacritics(Lang.condition) + ": " + rpt.OperationTypeName);
        data.Add(Helpers.RemoveDiacritics(Lang.stamped) + ": 0000000000");
        data.Add("Validez: 00/00/0000 AL 00/00/0000");
        data.Add("-".RepeatStr(lengthColumn));
        
        // As on the thermal ticket, SalesDate is printed without any conversion to local time.
        data.Add(Helpers.RemoveDiacritics(Lang.Date) + ": " + rpt.SalesDate.ToString("dd/MM/yyyy") + "  HORA:" + rpt.SalesDate.ToString("HH:mm:ss"));
        data.Add((Helpers.RemoveDiacritics(Lang.Customer) + ": " + rpt.CustomerName).Truncate(lengthColumn));
        data.Add(("RUC: " + rpt.CustomerRuc).Truncate(lengthColumn));
        data.Add((Helpers.RemoveDiacritics(Lang.CustomerAccount) + ": " + rpt.CustomerAccountId.ToString("000000") + "-" + rpt.CustomerAccount).Truncate(lengthColumn));
        data.Add((Helpers.RemoveDiacritics(Lang.Address) + ": " + rpt.CustomerAddress).Truncate(lengthColumn));
        data.Add((Helpers.RemoveDiacritics(Lang.PhoneNumber) + ": " + rpt.CustomerPhone).Truncate(lengthColumn));
        data.Add("-".RepeatStr(lengthColumn));
        
        data.Add(Helpers.RemoveDiacritics(Lang.Product).ChunkRight(15) + Helpers.RemoveDiacritics(Lang.Description).ChunkRight(15) + Helpers.RemoveDiacritics(Lang.Price).ChunkLeft(10));
        data.Add("-".RepeatStr(lengthColumn));
        
        foreach (var item in rpt.SaleDetails)
        {
            // 14 + 1 + 25 = 40, so the code and description line fills the width exactly.
            var col1 = Helpers.RemoveDiacritics(item.Code).ChunkRight(14) + " " + Helpers.RemoveDiacritics(item.Description).ChunkRight(25);
            var col2 = item.NetPrice.ToString($"N{decimalPlaces}");
            var col3 = (item.NetPrice * item.Quantity).ToString($"N{decimalPlaces}");
            var col4 = item.Quantity.ToString("N2");
            // 3 (rate and "%") + 10 (quantity) + 13 (price) + 14 (line total) = 40.
            var col5 = item.TaxRate.ToString("00") + "%" + col4.ChunkLeft(10) + col2.ChunkLeft(13) + col3.ChunkLeft(14);
            data.Add(col1.Truncate(lengthColumn));
            data.Add(col5.Truncate(lengthColumn));
        }
        data.Add("-".RepeatStr(lengthColumn));
        var totalLetter = _numaletService.ToNumaLet(decimal.Round(rpt.TotalNet, decimalPlaces), "", "con", false, false, false, decimalPlaces).RemoveDiacritics();
        data.Add($"{Helpers.RemoveDiacritics(Lang.Total)}: {rpt.MoneyName} {rpt.TotalNet.ToString($"N{decimalPlaces}")}".ChunkLeft(lengthColumn));
        data.Add("-".RepeatStr(lengthColumn));
        // With a 120-character phrase wrapped at 40, only the first three wrapped lines are
        // printed.
        var letters = ($"SON {rpt.MoneyName}: {totalLetter}. ").ChunkRight(120).WordWrap(lengthColumn);
        data.Add(letters[0] ?? "");
        data.Add(letters[1] ?? "");
        data.Add(letters[2] ?? "");
        data.Add("");
        data.Add(Helpers.CenterInRow("LIQUIDACION DEL I.V.A", lengthColumn, '-') ?? "");
        // The tax buckets and the quantity multiplier match the 48-column ticket.
        var totalTax5 = rpt.SaleDetails.Where(x => x.TaxRate > 0 && x.TaxRate < 10).Sum(x => x.TaxValue * x.Quantity);
        var totalTax10 = rpt.SaleDetails.Where(x => x.TaxRate >= 10).Sum(x => x.TaxValue * x.Quantity);
        var totalTax = rpt.SaleDetails.Sum(x => x.TaxValue * x.Quantity);
        // Label (20) + amount (20) fills the 40 columns.
        data.Add(("Total I.V.A 5%".ChunkRight(20) + totalTax5.ToString($"N{decimalPlaces}").ChunkLeft(20)));
        data.Add(("Total I.V.A 10%".ChunkRight(20) + totalTax10.ToString($"N{decimalPlaces}").ChunkLeft(20)));
        data.Add(("Total I.V.A ".ChunkRight(20) + totalTax.ToString($"N{decimalPlaces}").ChunkLeft(20)));
        data.Add("-".RepeatStr(lengthColumn));
        data.Add((Helpers.RemoveDiacritics(Lang.Box) + ": " + rpt.BoxName).Truncate(lengthColumn));
        data.Add(("CAJERO/A: " + rpt.UserName).Truncate(lengthColumn));
        data.Add("-".RepeatStr(lengthColumn));
        data.Add("");
        data.Add(Helpers.CenterInRow("Consulte la validez de esta Factura", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("Electronica con el numero CDC", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("impreso abajo en:", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("https://ekuatia.set.gov.py/consultas", lengthColumn, ' '));
        var cdc = "0000-0000-0000-0000-0000-0000-0000-0000-0000-0000-0000";
        data.Add(cdc ?? "");
        data.Add(Helpers.CenterInRow("ESTE DOCUMENTO ES UNA REPRESENTACION", lengthColumn, ' '));
        data.Add(Helpers.CenterInRow("GRAFICA DEL DOCUMENTO ELECTRONICO (XML)", lengthColumn, ' '));
        data.Add("");
        data.Add("-".RepeatStr(lengthColumn));
        data.Add("Original: Cliente");
        
        return data;
    }
    
    
}
