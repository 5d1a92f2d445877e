/*
 * Writes each PDF report to a file and reads its text back, page by page and line by line, through
 * ReportSetup.PdfPages. It then checks titles, column headers, rows and totals against the Lang
 * strings and N2-formatted amounts. The bank statement tests cover a header repeated on every page
 * with the page number on the last line, and rows ordered by posted date. The customer debt tests
 * cover nested customers, accounts and instalments, and also an empty list. The internal control
 * test reuses the sale built by RawPrintReportTests.
 */
using Freedom.Report.ReportImplement;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using Xunit;

namespace Freedom.Tests.Report;

/// <summary>The PDF reports, read back from the files they write.</summary>
// The variable service reads the local store, whose file the local store tests switch while they run.
[Collection("LocalStoreTests")]
public sealed class PdfReportTests
{
    /// <summary>
    /// A fixed day, so every date and date range in the reports is the same on each run.
    /// </summary>
    private static readonly DateTime Day = new(2025, 3, 10);

    /// <summary>
    /// xUnit builds a new instance for each test, so setup runs before every test.
    /// </summary>
    public PdfReportTests() => ReportSetup.Init();

    [Fact]
    public void BankExtraction_ListsEachWithdrawalUnderTheHeaderAndTotalsThem()
    {
        var model = new BankExtractionRPT
        {
            CompanyName = "Comercial Ñandutí", BankName = "Banco Uno", BankAccountNumber = "123-456", MoneyName = "Guaraníes",
            DateSince = Day, DateUntil = Day.AddDays(30),
            BankExtractionRTOs =
            [
                new() { PostedDate = Day, PaymentDate = Day, CheckNumber = 1001, OpType = "CH", Payee = "Proveedor Alfa", Concept = "Pago factura", Amount = 1234.5m },
                new() { PostedDate = Day, PaymentDate = Day, CheckNumber = 1002, OpType = "CH", Payee = "Proveedor Beta", Concept = "Anticipo", Amount = 100m },
            ],
        };

        // The report returns true on success and hands back, through out, the path of the file it
        // wrote.
        Assert.True(new BankExtractionReport().PrintBankExtractionReport(out var path, model));

        // Two rows fit on one page, so Assert.Single fails if the report spills onto a second
        // page.
        var lines = Assert.Single(ReportSetup.PdfPages(path));
        // The title is the first text line and the company line is the second; the column header
        // starts with posted date followed by payment date.
        Assert.Equal(Lang.BankExtractionReport, lines[0]);
        Assert.Contains(lines, l => l.StartsWith(Lang.PostedDate + " " + Lang.PaymentDate));
        Assert.Contains($"{Lang.Company}: Comercial Ñandutí", lines[1]);
        // Each row ends with its amount, formatted N2 in the culture the test runs under.
        Assert.Contains(lines, l => l.Contains("1001") && l.Contains("Proveedor Alfa") && l.EndsWith($"{1234.5m:N2}"));
        Assert.Contains(lines, l => l.Contains("1002") && l.Contains("Proveedor Beta") && l.EndsWith($"{100m:N2}"));
        // The total is the sum of both rows: 1234.5 + 100 = 1334.5.
        Assert.Contains($"{Lang.Total}: {1334.5m:N2}", lines);
    }

    [Fact]
    public void BankStatement_RepeatsTheHeaderOnEveryPage()
    {
        // 120 movements of 10 each are more than one page holds, and the balance of the last
        // movement is 10 × 120 = 1200.
        var model = new BankStatementRPT
        {
            CompanyName = "Comercial Ñandutí", BankName = "Banco Uno", DateSince = Day, DateUntil = Day.AddDays(30),
            BankStatementRTOs = [.. Enumerable.Range(1, 120).Select(i => new BankStatementRTO
            {
                PostedDate = Day.AddMinutes(i), PaymentDate = Day, DockNumber = i, OpType = "DP", Concept = $"Movimiento {i}", Credit = 10, Balance = 10 * i,
            })],
        };

        Assert.True(new BankStatementReport().PrintToPdfBankStatementReport(out var path, model));

        var pages = ReportSetup.PdfPages(path);
        Assert.True(pages.Count > 1);
        // Every page must start with the title, carry the column header that ends with Balance,
        // and end with its page number counted from 1.
        for (int p = 0; p < pages.Count; p++)
        {
            Assert.Equal(Lang.AccountStatement, pages[p][0]);
            Assert.Contains(pages[p], l => l.Contains(Lang.Concept) && l.EndsWith(Lang.Balance));
            Assert.EndsWith($" {p + 1}", pages[p][^1]);
        }
        // Every movement must appear exactly once across the pages, none lost at a page break, and
        // the last row must end with 1200.
        var rows = pages.SelectMany(p => p).Where(l => l.Contains("Movimiento ")).ToList();
        Assert.Equal(120, rows.Count);
        Assert.EndsWith($"{1200m:N2}", rows[^1]);
    }

    [Fact]
    public void BankStatement_RunningBalanceStartsFromTheEarliestMovementsOwnBalance()
    {
        // Given out of date order; each Balance is the account's balance after that movement.
        var model = new BankStatementRPT
        {
            DateSince = Day, DateUntil = Day.AddDays(30),
            BankStatementRTOs =
            [
                new() { PostedDate = Day.AddDays(2), PaymentDate = Day, Concept = "Segundo", Credit = 50, Balance = 650 },
                new() { PostedDate = Day.AddDays(1), PaymentDate = Day, Concept = "Primero", Credit = 100, Balance = 600 },
                new() { PostedDate = Day.AddDays(3), PaymentDate = Day, Concept = "Tercero", Debit = 80, Balance = 570 },
            ],
        };

        new BankStatementReport().PrintToPdfBankStatementReport(out var path, model);

        // Rows are expected in posted-date order, each showing its own stored balance. Primero
        // shows 600, Segundo 650 (600 + 50) and Tercero 570 (650 − 80).
        var rows = ReportSetup.PdfPages(path)[0].Where(l => l.Contains("Primero") || l.Contains("Segundo") || l.Contains("Tercero")).ToList();
        Assert.Equal(3, rows.Count);
        Assert.Contains("Primero", rows[0]);
        Assert.EndsWith($"{600m:N2}", rows[0]);
        Assert.EndsWith($"{650m:N2}", rows[1]);
        Assert.EndsWith($"{570m:N2}", rows[2]);
    }

    [Fact]
    public void CustomerDebt_ListsCustomersAccountsAndInstalments()
    {
        // A fixed file name under temp, which each run overwrites.
        var path = Path.Combine(Path.GetTempPath(), "freedom-customer-debt.pdf");
        List<CustomerDebtRPT> debts =
        [
            new()
            {
                FullName = "Juan Pérez", Ruc = "1234567-8", Address = "Calle 1", City = "Luque", Route = "R1", Category = "A",
                CustomerAccounts =
                [
                    new()
                    {
                        AccountNum = 7, Name = "Cuenta corriente", MoneyName = "Guaraníes", EndDate = Day,
                        SaleFees =
                        [
                            new() { SaleDate = Day, Expirate = Day.AddDays(30), SaleId = 42, Invoice = 10010000123, DaysLate = 5, Feesvalue = 150000 },
                            new() { SaleDate = Day, Expirate = Day.AddDays(60), SaleId = 42, Invoice = null, DaysLate = 0, Feesvalue = 150001 },
                        ],
                    },
                ],
            },
            new() { FullName = "Ana Gómez", Ruc = "7654321-0", CustomerAccounts = [] },
        ];

        new CustomerDebtReport().GenerateDebtReportPdf(path, debts, new CompanyRTO());

        var lines = Assert.Single(ReportSetup.PdfPages(path));
        Assert.Equal(Lang.CustomerDebtsReport, lines[0]);
        Assert.Contains(lines, l => l.Contains($"{Lang.Customer}: Juan Pérez") && l.Contains($"{Lang.RUC}: 1234567-8"));
        Assert.Contains(lines, l => l.Contains($"{Lang.CustomerAccount}: 7-Cuenta corriente"));
        Assert.Contains(lines, l => l.Contains("0000042") && l.Contains("001-001-0000123") && l.EndsWith("150000"));
        Assert.Contains(lines, l => l.Contains("0000042") && l.EndsWith("150001"));
        Assert.Contains(lines, l => l.Contains($"{Lang.Customer}: Ana Gómez"));
    }

    [Fact]
    public void CustomerDebt_WithNoCustomersStillWritesTheTitledPage()
    {
        var path = Path.Combine(Path.GetTempPath(), "freedom-customer-debt-empty.pdf");

        // With no customers and an empty company, the single page holds only the title.
        new CustomerDebtReport().GenerateDebtReportPdf(path, [], new CompanyRTO());

        Assert.Equal([Lang.CustomerDebtsReport], Assert.Single(ReportSetup.PdfPages(path)));
    }

    [Fact]
    public void SaleInternalControl_ShowsTheSaleItsDetailsAndTotal()
    {
        // One detail line of 2 units at 10, which the assertion below expects as a discount of 0
        // and a line total of 20.
        var sale = RawPrintReportTests.Sale(RawPrintReportTests.Detail("P-001", "Yerba mate 1kg", 2, 10m, 10));

        // This report returns the path it wrote instead of a success flag.
        var path = RawPrintReportTests.NewSaleReport().GeneratePrintSaleInternalControlPDF(sale);

        var lines = Assert.Single(ReportSetup.PdfPages(path));
        Assert.Contains(lines, l => l.Contains(sale.CompanyName));
        Assert.Contains(lines, l => l.Contains("CONTROL INTERNO"));
        // The sale number is expected after Nro., zero-padded to ten digits.
        Assert.Contains(lines, l => l.EndsWith("Nro.0000000042"));
        Assert.Contains(lines, l => l.Contains($"Cliente: {sale.CustomerName}"));
        Assert.Contains(lines, l => l.StartsWith("P-001 Yerba mate 1kg") && l.EndsWith($"{2m:N2} {10m:N2} {0m:N2} {20m:N2}"));
        // The total must be the last text line on the page.
        Assert.Equal($"Total: {sale.TotalNet:N2}", lines[^1]);
    }
}
