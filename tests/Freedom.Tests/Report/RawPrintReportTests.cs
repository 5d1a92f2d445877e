/*
 * Prints sale invoices, tickets, internal-control sheets, payment receipts and price tags through
 * the report classes, then checks the result. Raw-print reports go to a named printer whose output
 * ReportSetup reads back from a spool file, and each test uses its own printer name so runs do not
 * mix. The checks are mostly by line number and column: layout changes in the forms show up here.
 * Each test builds its sale from the same Sale and Detail helpers, so the totals in the assertions
 * follow from them. The PDF tag test is the exception: it writes the returned bytes to a temporary
 * file and reads the text back through ReportSetup.PdfPages.
 */
using Freedom.Core.CoreImplement;
using Freedom.Core.SQLiteGenericRepository;
using Freedom.Frontend.Models.Bindable;
using Freedom.Report.BaseReport;
using Freedom.Report.ReportImplement;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using Xunit;

namespace Freedom.Tests.Report;

/// <summary>The raw-print reports (ESC/P text, ZPL, TSPL), read back from what the printer stand-ins spooled.</summary>
// The variable service reads the local store, whose file the local store tests switch while they run.
[Collection("LocalStoreTests")]
public sealed class RawPrintReportTests
{
    /// <summary>
    /// Operation type ids and the detail-row count. Variables sets MaxItemInSale as the form's row
    /// count and passes CreditSale as the credit operation id. The form line constants and the
    /// row-count theory depend on MaxItemInSale.
    /// </summary>
    private const int CashSale = 1, CreditSale = 2, MaxItemInSale = 10;
    private static readonly DateTime Day = new(2025, 3, 10, 14, 30, 0);

    /// <summary>
    /// Init is empty. Calling it makes the static constructor of ReportSetup run before any report
    /// is built, which sets up the service provider and the spool folder variable.
    /// </summary>
    public RawPrintReportTests() => ReportSetup.Init();

    internal static SaleReport NewSaleReport() => new(Variables(), new NumaletService());

    /// <summary>
    /// The settings every report here reads. With MaxItemInSale = 10 the invoice always has 10
    /// detail rows, and an OperationTypeId of 2 is treated as credit.
    /// </summary>
    private static VariableService Variables()
    {
        var variables = new VariableService(new PostSettingRepository());
        variables.SetSaleSettingRto(new SaleSettingRTO { MaxItemInSale = MaxItemInSale, OperTypeIdCreditSale = CreditSale });
        variables.CompanyRTO = new CompanyRTO { Name = "Comercial Ñandutí S.A." };
        return variables;
    }

    /// <summary>
    /// The net price counts as tax-included, and the tax is taken out of it. Example: 15000 at 10%
    /// gives 15000 * 10 / 110 = 1363.636…, rounded to 1363.64. At 0% the tax is 0, so the division
    /// is skipped.
    /// </summary>
    internal static SaleDetailRPT Detail(string code, string description, decimal quantity, decimal netPrice, int taxRate) => new()
    {
        Code = code, Description = description, Quantity = quantity, NetPrice = netPrice, GrossPrice = netPrice,
        TaxRate = taxRate, TaxValue = taxRate == 0 ? 0 : decimal.Round(netPrice * taxRate / (100m + taxRate), 2),
    };

    /// <summary>
    /// TotalNet is the sum of price times quantity over the details. Example: 2 × 15000 + 1 × 8000
    /// = 38000, the total several tests expect. With DecimalPlaces = 0 the amounts print with N0
    /// format.
    /// </summary>
    internal static SaleRPT Sale(params SaleDetailRPT[] details) => new()
    {
        Id = 42, Invoice = 10010000123, CompanyName = "Comercial Ñandutí S.A.", CompanyAddress = "Av. España 123",
        CompanyCity = "Asunción", CompanyState = "Central", CompanyCountry = "Paraguay", CompanyPhoneNumber = "021 555 000",
        ShopName = "Depósito Central", BoxId = 3, BoxName = "Caja 3", OperationTypeId = CashSale, OperationTypeName = "Contado",
        MoneyName = "Guaranies", UserName = "cajero1", SalesDate = Day, CustomerName = "Juan Pérez", CustomerRuc = "1234567-8",
        CustomerAccount = "CC-1", CustomerAccountId = 5, CustomerAddress = "Calle 1", CustomerPhone = "0981 000 000",
        DecimalPlaces = 0, TotalNet = details.Sum(d => d.NetPrice * d.Quantity), AuthorizingOfficer = "Oficial", AuthorizedStaff = "Personal",
        SaleDetails = [.. details],
    };

    /// <summary>
    /// Clears the spool before printing, so the file that is read back holds only this invoice. The
    /// text is split on Environment.NewLine, so index n is form line n.
    /// </summary>
    private static string[] PrintInvoice(string printer, SaleRPT sale)
    {
        ReportSetup.ClearSpool(printer);
        NewSaleReport().PrintSaleMatrixInvoice(printer, sale);
        return ReportSetup.Spooled(printer).Split(Environment.NewLine);
    }

    // Line numbers of the matrix invoice form: the detail rows start at 18, then come a blank line and the tax bases.
    private const int FirstDetailLine = 18, BasesLine = FirstDetailLine + MaxItemInSale + 1, WordsLine = BasesLine + 2, TaxLine = WordsLine + 3;

    [Fact]
    public void MatrixInvoice_PlacesTheSaleOnThePreprintedForm()
    {
        var sale = Sale(Detail("P-001", "Yerba mate 1kg", 2, 15000, 10), Detail("P-002", "Azúcar", 1, 8000, 5));

        var lines = PrintInvoice("matrix-invoice", sale);

        Assert.Equal([BaseMatrix.ePrintInitialize, BaseMatrix.ePrintFontSize12Cpi], lines[..2]);
        Assert.Equal(new string(' ', 52) + "001-001-0000123", lines[10]);
        Assert.StartsWith(new string(' ', 29) + "Juan Pérez", lines[11]);
        Assert.StartsWith("     P-001", lines[FirstDetailLine]);
        Assert.Contains("Yerba mate 1kg", lines[FirstDetailLine]);
        // The row total is quantity times price: 2 × 15000 = 30000.
        Assert.EndsWith($"{30000m:N0}", lines[FirstDetailLine]);
        Assert.StartsWith("     P-002", lines[FirstDetailLine + 1]);
        Assert.EndsWith($"{38000m:N0}", lines[WordsLine]);
        Assert.Equal(new string(' ', 8) + "Oficial".PadRight(25) + "  " + "Personal".PadRight(25), lines[TaxLine + 4]);
        // 17 blank lines feed a single invoice to the tear-off point.
        Assert.Equal(TaxLine + 5 + 17, lines.Length);
        Assert.All(lines[^17..], l => Assert.Equal("", l));
    }

    [Theory]
    [InlineData(CashSale, 23 + 12 + 10 + 6 + 6 + 39)]
    [InlineData(CreditSale, 23 + 12 + 10 + 6 + 6 + 52)]
    public void MatrixInvoice_MarksTheCashOrCreditBox(int operationTypeId, int column)
    {
        var sale = Sale(Detail("P-001", "Yerba", 1, 1000, 10));
        sale.OperationTypeId = operationTypeId;

        var line = PrintInvoice("matrix-invoice-condition", sale)[9];

        Assert.Equal(column, line.IndexOf('X'));
        // The line ends at the mark, so nothing is written after it.
        Assert.Equal(column + 1, line.Length);
    }

    /// <summary>
    /// Covers fewer rows than the form has, exactly enough, and two more. With 12 items, only C01
    /// to C10 fit in the 10-row window checked here.
    /// </summary>
    [Theory]
    [InlineData(3)]
    [InlineData(MaxItemInSale)]
    [InlineData(MaxItemInSale + 2)]
    public void MatrixInvoice_PrintsMaxItemInSaleRowsWhateverTheItemCount(int items)
    {
        var sale = Sale([.. Enumerable.Range(1, items).Select(i => Detail($"C{i:00}", $"Item {i}", 1, 1000, 10))]);

        var rows = PrintInvoice("matrix-invoice-rows", sale)[FirstDetailLine..(FirstDetailLine + MaxItemInSale)];

        for (int i = 0; i < MaxItemInSale; i++)
        {
            // Rows without an item are empty strings, not padded ones. With 3 items, rows 3 to 9
            // are "".
            if (i < items) Assert.StartsWith($"     C{i + 1:00}", rows[i]);
            else Assert.Equal("", rows[i]);
        }
    }

    /// <summary>
    /// Rate 0 goes to the exempt bucket, rates 3 and 5 to the 5% bucket, and rates 10 and 12 to the
    /// 10% bucket. The row's end column depends on the exact rate: 3 and 12 both end at 87, not at
    /// their bucket's column.
    /// </summary>
    [Theory]
    // rate, column of the row total's end, and which of the exempt / 5% / 10% bases and taxes the line goes to
    [InlineData(0, 74 + 10, 0)]
    [InlineData(5, 74 + 8 + 16, 1)]
    [InlineData(3, 74 + 13, 1)]
    [InlineData(10, 74 + 21 + 16, 2)]
    [InlineData(12, 74 + 13, 2)]
    public void MatrixInvoice_PutsEachRateInItsTaxColumn(int rate, int rowEnd, int bucket)
    {
        // Quantity 3 at 1000 gives a row total and a tax base of 3000.
        var detail = Detail("P-001", "Producto", 3, 1000, rate);

        var lines = PrintInvoice("matrix-invoice-tax", Sale(detail));

        Assert.Equal(rowEnd, lines[FirstDetailLine].Length);
        Assert.EndsWith($"{3000m:N0}", lines[FirstDetailLine]);
        var bases = lines[BasesLine];
        Assert.Equal(new string(' ', 70), bases[..70]);
        string[] expectedBases = ["0", "0", "0"];
        expectedBases[bucket] = $"{3000m:N0}";
        // The three bases are fixed-width fields at columns 70–84, 84–98 and 98 to the end. A
        // bucket with no sales prints "0".
        Assert.Equal(expectedBases, new[] { bases[70..84].Trim(), bases[84..98].Trim(), bases[98..].Trim() });
        var tax = lines[TaxLine];
        // The test takes the tax per unit times quantity. At 10%: 1000 * 10 / 110 = 90.91, times 3
        // gives 272.73, which prints with N0 as 273.
        string taxValue = $"{detail.TaxValue * 3:N0}";
        // The 5% tax sits at columns 25–39 and the 10% tax at 51–65. The total tax starts at
        // column 85 and is filled for every bucket, including exempt, where it is 0.
        Assert.Equal(bucket == 1 ? taxValue : "0", tax[25..39].Trim());
        Assert.Equal(bucket == 2 ? taxValue : "0", tax[51..65].Trim());
        Assert.Equal(taxValue, tax[85..].Trim());
    }

    [Fact]
    public void MatrixInvoice_SpellsTheTotalBesideTheFigure()
    {
        var lines = PrintInvoice("matrix-invoice-words", Sale(Detail("P-001", "Producto", 1, 1500, 10)));

        var first = lines[WordsLine];
        // The words start at column 35, and the figure sits from column 95 onward on the same
        // line.
        Assert.Equal(new string(' ', 35), first[..35]);
        Assert.Equal($"{1500m:N0}", first[95..].Trim());
        Assert.StartsWith("Son Guaranies: mil quinientos. ", first[35..]);
        // The words continue onto the next line, which ends with an asterisk.
        Assert.EndsWith("*", lines[WordsLine + 1]);
    }

    [Theory]
    [InlineData(48)]
    [InlineData(40)]
    public void Ticket_PrintsEachSaleAtTheTicketWidth(int width)
    {
        string printer = $"ticket-{width}";
        ReportSetup.ClearSpool(printer);
        var sale = Sale(Detail("P-001", "Yerba mate 1kg", 2, 15000, 10), Detail("P-002", "Azúcar", 1, 8000, 5));
        var report = NewSaleReport();

        // Two copies of one sale are printed in a single job. Each later count of 2 comes from
        // this.
        if (width == 48) report.PrintSaleTicketThermal48Col(printer, [sale, sale]);
        else report.PrintSaleTicketMatrix40Col(printer, [sale, sale]);

        var lines = ReportSetup.Spooled(printer).Split(Environment.NewLine);
        Assert.Equal(BaseMatrix.ePrintInitialize, lines[0]);
        Assert.Equal(width == 48 ? BaseMatrix.eLineSpaceThermal : BaseMatrix.eLineSpaceMatrix, lines[1]);
        // The company name is centred in a line exactly as wide as the ticket.
        Assert.Equal(width, lines[2].Length);
        Assert.Equal("Comercial Ñandutí S.A.", lines[2].Trim());
        Assert.Equal(2, lines.Count(l => l.Trim() == "*** FACTURA ***"));
        // Labels from Lang are compared without diacritics, because the ticket prints them that
        // way.
        Assert.Contains($"{Freedom.Report.Helpers.RemoveDiacritics(Lang.Number)}: 001-001-0000123", lines);
        Assert.Contains(lines, l => l.StartsWith("P-001") && l.Contains("Yerba mate 1kg"));
        // The 10% row ends with 2 × 15000 = 30000, and the line fills the ticket width exactly.
        Assert.Contains(lines, l => l.StartsWith("10%") && l.EndsWith($"{30000m:N0}") && l.Length == width);
        Assert.Contains(lines, l => l.StartsWith("05%") && l.EndsWith($"{8000m:N0}"));
        Assert.Contains($"{Freedom.Report.Helpers.RemoveDiacritics(Lang.Total)}: Guaranies {38000m:N0}".PadLeft(width), lines);
        Assert.Contains(lines, l => l.StartsWith("SON Guaranies: treinta y ocho mil"));
        // The tax of one unit at 15000 is 1363.64. Times the quantity of 2, that gives 2727.28,
        // printed with N0 as 2,727.
        var tax10 = 2 * Detail("", "", 1, 15000, 10).TaxValue;
        // The label is padded to 20 characters and the amount is right-aligned in the remaining
        // width − 20.
        Assert.Contains("Total I.V.A 10%".PadRight(20) + $"{tax10:N0}".PadLeft(width - 20), lines);
        Assert.Equal(2, lines.Count(l => l == "Original: Cliente"));
        // The feed at the end is 12 blank lines for the 48-column ticket and 5 for the 40-column
        // one. Five more blank lines come before the feed, so 17 or 10 lines are checked.
        int feed = width == 48 ? 12 : 5;
        Assert.All(lines[^(feed + 5)..], l => Assert.Equal("", l));
    }

    [Fact]
    public void PaymentReceipt_FillsTheMatrixForm()
    {
        const string printer = "receipt-matrix";
        ReportSetup.ClearSpool(printer);
        var receipt = new CustomerPaymentRpt
        {
            ReceiptNum = 10010000077, CustomerId = 12, CustomerName = "Juan Pérez", CustomerAccountId = 5, AccountName = "Cuenta corriente",
            CustomerRuc = "1234567-8", DecimalPlaces = 0, PayValue = 250000, MoneyName = "Guaranies", MoneySymbol = "Gs",
            Concept = "Pago de cuotas de enero y febrero del préstamo personal de la cuenta corriente número 77", DatePayment = new DateTime(2025, 3, 10), ShopName = "Depósito Central", BoxName = "Caja 3",
            CustomerPaymentDetails =
            [
                new() { Invoice = 10010000123, SalesDate = new DateTime(2025, 1, 5), ValuePayment = 200000 },
                new() { Invoice = 10010000124, SalesDate = new DateTime(2025, 2, 5), ValuePayment = 50000 },
            ],
        };

        // The receipt report gets no variable service. Everything it prints comes from the
        // CustomerPaymentRpt.
        new CustomerPaymentReport(new NumaletService()).PrintPaymentReceiptMatrix(printer, receipt);

        var lines = ReportSetup.Spooled(printer).Split(Environment.NewLine);
        Assert.Equal([BaseMatrix.ePrintInitialize, BaseMatrix.ePrintFontSize12Cpi], lines[..2]);
        Assert.Equal(new string(' ', 95) + "001-001-0000077", lines[8]);
        // The customer id is zero-padded to 7 digits and joined with a dash to the name, which is
        // padded to 35, starting at column 62.
        Assert.Equal(new string(' ', 62) + "0000012-" + "Juan Pérez".PadRight(35), lines[10]);
        const int firstRow = 14;
        Assert.StartsWith("   001-001-0000123   ", lines[firstRow]);
        Assert.EndsWith($"{200000m:N0}", lines[firstRow]);
        Assert.StartsWith("   001-001-0000124   ", lines[firstRow + 1]);
        // The amount in words shares the second detail row with that row's invoice.
        Assert.Contains("Son Guaranies: doscientos cincuenta mil", lines[firstRow + 1]);
        Assert.Equal(new string(' ', 3 + 43), lines[firstRow + 4]);
        // The concept wraps over three lines. Their tails, 30 + 44 + 44 = 118 characters, put back
        // together start with the concept and a dash.
        string legend = lines[firstRow + 10][^30..] + lines[firstRow + 11][^44..] + lines[firstRow + 12][^44..];
        Assert.StartsWith(receipt.Concept + " -", legend);
        Assert.EndsWith("marzo del 2025", lines[firstRow + 15]);
        Assert.Equal(firstRow + 25 + 5, lines.Length);
        Assert.Equal(("Gs " + $"{250000m:N0}").PadLeft(45), lines[firstRow + 26]);
    }

    [Fact]
    public void ZplTags_PrintOneLabelPerUnit()
    {
        const string printer = "zebra";
        ReportSetup.ClearSpool(printer);
        // Quantity is the label count. The first tag should give 2 labels, and the zero-quantity
        // tag none.
        List<PriceTagBind> tags =
        [
            new() { Code = "7840001", Name = "Yerba mate con hierbas seleccionadas de la casa 1kg", MoneySymbol = "Gs", SalePrice = 15000, Quantity = 2 },
            new() { Code = "7840002", Name = "Azúcar", MoneySymbol = "Gs", SalePrice = 8000, Quantity = 0 },
        ];

        new PriceTagPrintService(Variables()).PrintTagProductZPL55x25(tags, printer);

        var zpl = ReportSetup.Spooled(printer);
        // Counting the start (^XA) and end (^XZ) markers by splitting gives the number of labels:
        // 2.
        Assert.Equal(2, zpl.Split("^XA").Length - 1);
        Assert.Equal(2, zpl.Split("^XZ").Length - 1);
        // Each label carries its own index, 0 and then 1, in field 1.
        Assert.Contains("^FN1^FD0^FS", zpl);
        Assert.Contains("^FN1^FD1^FS", zpl);
        // The name is cut to its first 37 characters.
        Assert.Contains($"^FO220,30^A0N,30,20^FD{tags[0].Name[..37]}^FS", zpl);
        Assert.Contains("^BCN,50,N,N,N^FD7840001^FS", zpl);
        Assert.Equal(2, zpl.Split($"^FO220,145^FDGs. {15000m:N0}^FS").Length - 1);
        Assert.DoesNotContain("7840002", zpl);
    }

    [Theory]
    [InlineData(true)]
    [InlineData(false)]
    public void TsplTags_SendOneLabelWithItsCopies(bool printSalePrice)
    {
        // The TSPL output always goes to the "USB" spool, whatever printer name is passed.
        ReportSetup.ClearSpool("USB");
        List<PriceTagBind> tags =
        [
            new() { Code = "7840001", Name = "Yerba mate con hierbas seleccionadas 1kg", MoneySymbol = "Gs", SalePrice = 15000, DecimalPlaces = 0, Quantity = 3 },
        ];

        new PriceTagPrintService(Variables()).PrintTagProductTSPL_55x28(tags, "ignored", printSalePrice);

        var commands = ReportSetup.Spooled("USB").Split("\r\n", StringSplitOptions.RemoveEmptyEntries);
        List<string> expected =
        [
            "CLS", "SIZE 50 mm, 28 mm", "SPEED 2", "DENSITY 6", "BLINE 1 mm, 0 mm", "OFFSET 0 mm",
            "TEXT 400,220,\"7\",270,1,1,0,\"Comercial Ñandut\"",
            $"TEXT 10,10,\"7\",0,1,1,0,\"{"Yerba mate con hierbas",-30}\"",
            $"TEXT 10,35,\"7\",0,1,1,0,\"{"seleccionadas 1kg",-30}\"",
            "BARCODE 10,70,\"128\",65,1,0,2,2,\"7840001\"",
        ];
        string price = $"Gs: {15000m:N0}";
        // The price is centred in 33 characters, with the extra space going to the right. For a
        // 10-character price that is 11 spaces before and 12 after.
        if (printSalePrice) expected.Add($"TEXT 100,170,\"4\",0,1,2,2,\"{new string(' ', (33 - price.Length) / 2)}{price}{new string(' ', 33 - price.Length - (33 - price.Length) / 2)}\"");
        // The job prints one label with the tag's quantity as copies: 3.
        expected.Add("PRINT 1,3");
        // Spooled reads the file as Latin1, so turning each command back into bytes and decoding
        // them as UTF-8 recovers the UTF-8 text. Without this the non-ASCII characters would not
        // compare.
        Assert.Equal(expected, commands.Select(c => System.Text.Encoding.UTF8.GetString(System.Text.Encoding.Latin1.GetBytes(c))));
    }

    [Theory]
    [InlineData(45f)]
    [InlineData(950f)]
    [InlineData(1450f)]
    [InlineData(-950f)]
    [InlineData(-1450f)]
    public void PdfTags_DrawOneTagPerUnitWithItsNameCodeAndPrice(float format)
    {
        var service = new PriceTagPrintService(Variables());
        List<PriceTagBind> tags =
        [
            new() { Code = "7840001", Name = "Yerba mate 1kg", MoneySymbol = "Gs", SalePrice = 15000, DecimalPlaces = 0, Quantity = 3 },
            new() { Code = "7840002", Name = "Azucar", MoneySymbol = "Gs", SalePrice = 8000, DecimalPlaces = 0, Quantity = 0 },
            new() { Code = "7840003", Name = "Aceite", MoneySymbol = "US$", SalePrice = 2.5m, DecimalPlaces = 2, Quantity = 1 },
        ];
        // Negative: the shelf tag of that size.
        byte[] bytes = format switch
        {
            45f => service.PrintTagProductPdf45x15(tags),
            950f => service.PrintTagProductPdf950x350(tags),
            1450f => service.PrintTagProductPdf1450x350(tags),
            -950f => service.PrintTagShelvesPdf950x350(tags),
            _ => service.PrintTagShelvesPdf1450x350(tags),
        };
        // One file per format, so the theory cases do not overwrite each other's PDF.
        var path = Path.Combine(Path.GetTempPath(), $"freedom-tags-{format}.pdf");
        File.WriteAllBytes(path, bytes);

        // PdfPages groups words into lines. Joining every page lets the counts span page breaks.
        var text = string.Join("\n", ReportSetup.PdfPages(path).SelectMany(p => p));

        // Three tags for quantity 3, each with its name, code and price.
        Assert.Equal(3, text.Split("Yerba mate 1kg").Length - 1);
        Assert.Equal(3, text.Split("7840001").Length - 1);
        Assert.Equal(3, text.Split($"Gs. {15000m:N0}").Length - 1);
        Assert.DoesNotContain("7840002", text);
        Assert.DoesNotContain("Azucar", text);
        Assert.Contains("Aceite", text);
        // The symbol is followed by a dot, and the amount uses the tag's DecimalPlaces: 2.5 prints
        // with two decimals.
        Assert.Contains($"US$. {2.5m:N2}", text);
    }

    [Fact]
    public void MatrixInternalControl_PrintsTheCustomerLinesAndTotal()
    {
        const string printer = "matrix-internal-control";
        ReportSetup.ClearSpool(printer);
        var sale = Sale(Detail("P-001", "Yerba mate 1kg", 2, 15000, 10), Detail("P-002", "Azúcar", 1, 8000, 5));
        // A discount of 500 on the second line. The check below shows it in its own column while
        // the row total stays 8000.
        sale.SaleDetails[1].Discount = 500;

        NewSaleReport().PrintSaleMatrixInternalControl(printer, [sale]);

        var lines = ReportSetup.Spooled(printer).Split(Environment.NewLine);
        Assert.Equal([BaseMatrix.ePrintInitialize, BaseMatrix.ePrintFontSize12Cpi], lines[..2]);
        Assert.Contains(lines, l => l.StartsWith("Comercial Ñandutí S.A.") && l.Contains("CONTROL INTERNO"));
        // The sale Id 42 is zero-padded to 10 digits.
        Assert.Contains(lines, l => l.Contains("Nro.0000000042"));
        Assert.Contains(lines, l => l.StartsWith("Cliente: Juan Pérez") && l.Contains("Ruc: 1234567-8"));
        Assert.Contains(lines, l => l.StartsWith("Direccion: Calle 1") && l.Contains("Telefono: 0981 000 000"));
        // The columns are 14, 27, 8, 10, 10 and 11 wide, 80 characters in all. The quantity uses
        // N2 and the amounts N0.
        Assert.Contains("P-001".PadRight(14) + "Yerba mate 1kg".PadRight(27) + $"{2m:N2}".PadLeft(8) + $"{15000m:N0}".PadLeft(10) + "0".PadLeft(10) + $"{30000m:N0}".PadLeft(11), lines);
        Assert.Contains("P-002".PadRight(14) + "Azúcar".PadRight(27) + $"{1m:N2}".PadLeft(8) + $"{8000m:N0}".PadLeft(10) + "500".PadLeft(10) + $"{8000m:N0}".PadLeft(11), lines);
        // The total is right-aligned in the same 80 columns: 30000 + 8000 = 38000, with the
        // discount not taken off.
        Assert.Contains($"Total: {38000m:N0}".PadLeft(80), lines);
        Assert.All(lines[^17..], l => Assert.Equal("", l));
    }
}
