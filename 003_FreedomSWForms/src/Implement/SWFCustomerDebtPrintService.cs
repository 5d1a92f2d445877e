/*
 * Builds customer debt reports and prints them as paginated A4 portrait pages using
 * System.Drawing.Printing. Each Generate method turns its input into rows for one print run, keeps
 * the header data in fields, then creates a new PrintDocument and attaches a BeginPrint handler
 * and the PrintPage handler for that report. The three detailed reports use tagged RptItem rows in
 * _rptItems; the summary report uses the CustomerDebtSummary list directly. When printing starts,
 * BeginPrint resets the page counter and the shared row cursor _rowIndex. Each PrintPage call
 * redraws the page header, then draws rows from the cursor until less than 50 units are left above
 * the bottom margin, and then asks for another page. A Generate method must run before the
 * document is printed, and only the data and document from the latest call are kept.
 */
using Freedom.SWForms.ReportHelper;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Drawing;
using System.Drawing.Printing;
namespace Freedom.SWForms.Implement
{
    /// <summary>
    /// Keeps the state that the Generate methods share with the PrintPage handlers. Drawing uses
    /// fonts, string formats, the line width and the _pages counter, none of which are declared
    /// here, so they come from BaseReport.
    /// </summary>
    public class SWFCustomerDebtPrintService : BaseReport, Inteface.ISWFCustomerDebtPrintService
    {
        /// <summary>
        /// Company data for the page header of the summary report only.
        /// GenerateCustomerDebtsSummary sets it, and CustomerDebtSummary_PrintPage reads it.
        /// </summary>
        private CompanyRTO? _companyRTO;
        private List<CustomerDebtRPT>? _customerDebts;
        /// <summary>
        /// Rows for the summary report. They are printed in list order, and the last entry triggers
        /// the grand total line.
        /// </summary>
        private List<CustomerDebtSummary>? _customerDebtsSummary;
        /// <summary>
        /// Header data for the three detailed reports. Each of their Generate methods replaces it,
        /// and their PrintPage handlers read the company name, address, RUC, title and optional
        /// date range from it.
        /// </summary>
        private ReportHeader? _reportHeader;
        /// <summary>
        /// Replaced by a new instance on every Generate call. It is set to null when the summary
        /// input is null, so callers must check it before printing.
        /// </summary>
        public PrintDocument? PrintDocument { get; set; }
        public int TotalPages { get; set; }
        /// <summary>
        /// The flat print order of a detailed report. Each RptItem carries the row's Type tag, its
        /// payload and the decimal places for its amounts. The PrintPage handlers go through it by
        /// index and choose a drawing branch by checking both the tag and the payload type.
        /// </summary>
        private List<RptItem> _rptItems = new List<RptItem>();
        /// <summary>
        /// Index of the next row to draw. It is kept between PrintPage calls so that each page
        /// continues where the previous page stopped. BeginPrint resets it to 0 so that a second
        /// print run starts from the top again.
        /// </summary>
        private int _rowIndex = 0;
        public SWFCustomerDebtPrintService() { }
        /// <summary>
        /// Builds the plain customer debts report. For each customer it adds a customer row, and
        /// for each of the customer's accounts it adds an account row, one row per pending invoice,
        /// and a per-account Totales row. A group end marker closes each customer, and one grand
        /// total row closes the report. The method then prepares the PrintDocument for
        /// SalesDebtDocument_PrintPage.
        /// </summary>
        public void GenerateCustomerDebts(ReportParam<CustomerDebt> reportParam)
        {
            // Only the first customer's company name, RUC and address go into the header, because
            // the header is shared by every customer in the collection.
            CustomerDebt customerDebt = reportParam.Collection.FirstOrDefault();
            // These date and hour strings are stored in the header, but the handlers print
            // DateTime.Now at the moment each page is drawn.
            string dateString = DatetimeHelper.ToDateTimeLocal(DateTime.Now).ToShortDateString();
            string hourString = DateTime.Now.ToLocalTime().ToString("HH:mm");
            _reportHeader = new ReportHeader(customerDebt.CompanyName, customerDebt.CompanyRuc, customerDebt.CompanyAddress,
                dateString, hourString, Lang.CustomerDebtsReport, "");
            // The date range line is filled only for date-range reports; the handler skips drawing
            // it when it is empty.
            if (reportParam.IsDateRange)
                _reportHeader.DateInfoTitle = $"{Lang.DateSince}: {reportParam.DateSince.ToShortDateString()}  {Lang.DateUntil}: {reportParam.DateUntil.ToShortDateString()} ";
            // The decimal places of the first account found across all customers are used for
            // every amount in the report. The fallback of 2 applies only when the selection yields
            // null.
            int decimalPlaces = reportParam.Collection.SelectMany(x => x.CustomerAccounts).Select(c => c.DecimalPlaces)?.FirstOrDefault() ?? 2;
            // A new list is used so that rows from an earlier Generate call are not printed again.
            _rptItems = new List<RptItem>();

            // Example order for one customer with a single account holding two invoices:
            // CustomerDebt, CustomerDebtAccount, PendingInvoice, PendingInvoice, Totales,
            // EndGroup. This list order is exactly the order on paper.
            foreach (var customer in reportParam.Collection)
            {
                _rptItems.Add(new RptItem(typeof(CustomerDebt), customer, decimalPlaces));
                foreach (var customerAccount in customer.CustomerAccounts)
                {
                    _rptItems.Add(new RptItem(typeof(CustomerDebtAccount), customerAccount, decimalPlaces));
                    foreach (var invoice in customerAccount.PendingInvoices)
                    {
                        _rptItems.Add(new RptItem(typeof(PendingInvoice), invoice, decimalPlaces));
                    }
                    // Per-account sums over the same invoices that were just added as rows. An
                    // account with no invoices still gets a Totales row, with all sums equal to 0.
                    decimal amount = customerAccount.PendingInvoices.Sum(x => x.TotalNet);
                    decimal partialPayment = customerAccount.PendingInvoices.Sum(x => x.PartialPayment);
                    decimal moraAmount = customerAccount.PendingInvoices.Sum(x => x.InterestOnArrears);
                    decimal balance = customerAccount.PendingInvoices.Sum(x => x.Balance);
                    // The Totales constructor takes amount, balance, interest, partial payment and
                    // money, in that order. This differs from the order in which the sums are
                    // computed above.
                    Totales totales = new Totales(amount, balance, moraAmount, partialPayment, customerAccount.MoneyName!);
                    _rptItems.Add(new RptItem(typeof(Totales), totales, decimalPlaces));
                }
                // The group end marker adds vertical space between customers. Its decimal value is
                // never read.
                _rptItems.Add(new RptItem(typeof(ReportLine), ReportLine.EndGroup, 0));
            }
            // The grand totals add up every pending invoice of every account, whatever the
            // account's MoneyName. Only the balance is printed, by the grand total branch of the
            // handler.
            decimal totalAmount = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.TotalNet);
            decimal totalBalance = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.Balance);
            decimal totalMoraAmout = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.InterestOnArrears);
                decimal totalPartialPayment = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.PartialPayment);
            // The grand total is labelled with the money name of the first account. If there is
            // none, the literal text "null" is used.
            string money = reportParam.Collection.SelectMany(x => x.CustomerAccounts).Select(x => x.MoneyName).FirstOrDefault() ?? "null";
            Totales grandTotals = new Totales(totalAmount, totalBalance, totalMoraAmout, totalPartialPayment, money);
            // The grand total row is tagged with ReportLine, just like the group end marker. The
            // handlers tell the two apart by the payload: a Tuple whose Item2 holds the totals and
            // whose Item3 holds the decimal places.
            _rptItems.Add(new RptItem(typeof(ReportLine), new Tuple<int, Totales, decimal>(2, grandTotals, decimalPlaces),decimalPlaces));
            // Creating a new document on every call means the event handlers below are attached
            // only once per document.
            PrintDocument = new PrintDocument();
            // Picks the first paper size the current printer reports with the A4 raw kind.
            PaperSize intFarosA4 = PrintDocument.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.RawKind == (int)PaperKind.A4).FirstOrDefault();
            PrintDocument.DefaultPageSettings.Landscape = false;
            PrintDocument.DefaultPageSettings.PaperSize = intFarosA4;
            // The Margins arguments are left, right, top and bottom, in hundredths of an inch.
            // PrintPageEventArgs.MarginBounds is derived from them.
            PrintDocument.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35); // Establecer márgenes
            // BeginPrint runs once before the first PrintPage call, so _pages and _rowIndex are
            // reset before any row is drawn.
            PrintDocument.BeginPrint += PrintDocument_BeginPrint;
            PrintDocument.PrintPage += SalesDebtDocument_PrintPage;
        }
        /// <summary>
        /// Builds the credit pre-sale report. Rows, totals and page setup follow the same pattern
        /// as GenerateCustomerDebts. Only the title and the page handler differ:
        /// PreSaleDebtDocument_PrintPage has no invoice column and no operation type column.
        /// </summary>
        public void GenerateCustomerPreSaleDebts(ReportParam<CustomerDebt> reportParam)
        {
            CustomerDebt customerDebt = reportParam.Collection.FirstOrDefault();
            string dateString = DatetimeHelper.ToDateTimeLocal(DateTime.Now).ToShortDateString();
            string hourString = DateTime.Now.ToLocalTime().ToString("HH:mm");
            _reportHeader = new ReportHeader(customerDebt.CompanyName, customerDebt.CompanyRuc, customerDebt.CompanyAddress,
                dateString, hourString, Lang.CreditPreSaleReport, "");
            if (reportParam.IsDateRange)
                _reportHeader.DateInfoTitle = $"{Lang.DateSince}: {reportParam.DateSince.ToShortDateString()}  {Lang.DateUntil}: {reportParam.DateUntil.ToShortDateString()} ";
            int decimalPlaces = reportParam.Collection.SelectMany(x => x.CustomerAccounts).Select(c => c.DecimalPlaces)?.FirstOrDefault() ?? 2;
            _rptItems = new List<RptItem>();

            foreach (var customer in reportParam.Collection)
            {
                // Customer rows are given 0 decimal places. The customer branch of the handler
                // does not read that value.
                _rptItems.Add(new RptItem(typeof(CustomerDebt), customer, 0));
                foreach (var customerAccount in customer.CustomerAccounts)
                {
                    _rptItems.Add(new RptItem(typeof(CustomerDebtAccount), customerAccount, decimalPlaces));
                    foreach (var invoice in customerAccount.PendingInvoices)
                    {
                        _rptItems.Add(new RptItem(typeof(PendingInvoice), invoice, decimalPlaces));
                    }
                    decimal amount = customerAccount.PendingInvoices.Sum(x => x.TotalNet);
                    decimal partialPayment = customerAccount.PendingInvoices.Sum(x => x.PartialPayment);
                    decimal moraAmount = customerAccount.PendingInvoices.Sum(x => x.InterestOnArrears);
                    decimal balance = customerAccount.PendingInvoices.Sum(x => x.Balance);
                    Totales totales = new Totales(amount, balance, moraAmount, partialPayment, customerAccount.MoneyName!);
                    _rptItems.Add(new RptItem(typeof(Totales), totales, decimalPlaces));
                }
                // The group end marker carries decimalPlaces here, but the handler only adds
                // vertical space for it.
                _rptItems.Add(new RptItem(typeof(ReportLine), ReportLine.EndGroup, decimalPlaces));
            }
            // The grand totals are computed across all invoices of all accounts, as in
            // GenerateCustomerDebts.
            decimal totalAmount = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.TotalNet);
            decimal totalBalance = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.Balance);
            decimal totalMoraAmout = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.InterestOnArrears);
            decimal totalPartialPayment = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
            .Sum(z => z.PartialPayment);
            string money = reportParam.Collection.SelectMany(x => x.CustomerAccounts).Select(x => x.MoneyName).FirstOrDefault() ?? "null";
            Totales grandTotals = new Totales(totalAmount, totalBalance, totalMoraAmout, totalPartialPayment, money);
            // Same grand total row shape as in GenerateCustomerDebts, so the same handler branch
            // recognises it.
            _rptItems.Add(new RptItem(typeof(ReportLine), new Tuple<int, Totales, decimal>(2, grandTotals, decimalPlaces), decimalPlaces));
            PrintDocument = new PrintDocument();
            PaperSize intFarosA4 = PrintDocument.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.RawKind == (int)PaperKind.A4).FirstOrDefault();
            PrintDocument.DefaultPageSettings.Landscape = false;
            PrintDocument.DefaultPageSettings.PaperSize = intFarosA4;
            PrintDocument.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35); // Establecer márgenes
            PrintDocument.BeginPrint += PrintDocument_BeginPrint;
            // Only the PrintPage handler differs from GenerateCustomerDebts; BeginPrint is shared.
            PrintDocument.PrintPage += PreSaleDebtDocument_PrintPage;
        }
        /// <summary>
        /// Prepares the summary report: one line per customer, with pre-sale and sale debt columns
        /// and a grand total line after the last customer. Unlike the detailed reports, it draws
        /// straight from the given list instead of building RptItem rows.
        /// </summary>
        public void GenerateCustomerDebtsSummary(string printerName, List<CustomerDebtSummary> rpt, CompanyRTO companyRTO)
        {
            // A null list leaves no document to print, so callers must check PrintDocument for
            // null. An empty list still gets a document, and its pages show only the header.
            if (rpt == null)
            {
                PrintDocument = null;
                return;
            }
            // Of the Generate methods shown, only the summary path calls InitializeBaseReport
            // before building its document.
            InitializeBaseReport();
            _customerDebtsSummary = rpt;
            _companyRTO = companyRTO;
            // A new document with the same A4, portrait and margin setup as the detailed reports.
            PrintDocument = new PrintDocument();
            PaperSize intFarosA4 = PrintDocument.PrinterSettings.PaperSizes.Cast<PaperSize>()
                .Where(x => x.RawKind == (int)PaperKind.A4).FirstOrDefault();
            PrintDocument.DefaultPageSettings.Landscape = false;
            PrintDocument.DefaultPageSettings.PaperSize = intFarosA4;
            PrintDocument.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35); // Establecer márgenes
            // The PrintPage handler is attached before BeginPrint here. The order does not matter,
            // because BeginPrint is raised before the first page is printed.
            PrintDocument.PrintPage += CustomerDebtSummary_PrintPage;
            PrintDocument.BeginPrint += PrintDocument_BeginPrint;
        }
        /// <summary>
        /// Builds the receivables report that splits each account into a sales section and a
        /// pre-sale section. Each section has a heading row, its invoice rows sorted by release
        /// date and then by expiry date, and a FooterTransactions subtotal row. Each customer ends
        /// with a group end marker, and the report ends with a grand total row.
        /// SaleAndPreSaleDebtDocument_PrintPage prints the result.
        /// </summary>
        public void GenerateCustomerSaleWithPreSale(ReportParam<CustomerDebt> reportParam)
        {
            CustomerDebt customerDebt = reportParam.Collection.FirstOrDefault();
            string dateString = DatetimeHelper.ToDateTimeLocal(DateTime.Now).ToShortDateString();
            string hourString = DateTime.Now.ToLocalTime().ToString("HH:mm");
            _reportHeader = new ReportHeader(customerDebt.CompanyName, customerDebt.CompanyRuc, customerDebt.CompanyAddress,
                dateString, hourString, Lang.AccountsReceivableReportWithDeliveryNote, "");
            if (reportParam.IsDateRange)
                _reportHeader.DateInfoTitle = $"{Lang.DateSince}: {reportParam.DateSince.ToShortDateString()}  {Lang.DateUntil}: {reportParam.DateUntil.ToShortDateString()} ";
            int decimalPlaces = reportParam.Collection.SelectMany(x => x.CustomerAccounts).Select(c => c.DecimalPlaces)?.FirstOrDefault() ?? 2;
            _rptItems = new List<RptItem>();

            foreach (var customer in reportParam.Collection)
            {
                // The customer row carries 0 decimal places; its drawing branch does not use them.
                _rptItems.Add(new RptItem(typeof(CustomerDebt), customer, 0));
                foreach (var customerAccount in customer.CustomerAccounts)
                {
                    // Only invoices whose TransactionType equals "sale" exactly (ordinal,
                    // case-sensitive string equality) go into the sales section. Example: invoices
                    // released on the 3rd, the 1st and the 1st with expiries on the 10th and the
                    // 5th print as 1st/5th, 1st/10th, 3rd.
                    var pendingInvoiceSales = customerAccount.PendingInvoices.Where(x => x.TransactionType == "sale")
                        .OrderBy(x => x.ReleaseDate).ThenBy(x => x.ExpireDate).ToList();
                    // A section with no matching invoices adds no heading and no subtotal, so an
                    // account with only sales shows a single section.
                    if (pendingInvoiceSales.Count > 0)
                    {
                        string title = $"{Lang.TransactionType}: " + Lang.Sales;

                        // The heading row wraps the title and the account, so the handler can
                        // print the account number and money next to the section title.
                        _rptItems.Add(new RptItem(typeof(CustomerDebtTransactionType),
                            new CustomerDebtTransactionType(title, customerAccount), decimalPlaces));
                        foreach (var invoice in pendingInvoiceSales)
                        {
                            _rptItems.Add(new RptItem(typeof(PendingInvoice), invoice, decimalPlaces));
                        }
                        decimal amount = pendingInvoiceSales.Sum(x => x.TotalNet);
                        decimal partialPayment = pendingInvoiceSales.Sum(x => x.PartialPayment);
                        decimal moraAmount = pendingInvoiceSales.Sum(x => x.InterestOnArrears);
                        decimal balance = pendingInvoiceSales.Sum(x => x.Balance);
                        // The section subtotal sums only the invoices of this section. The
                        // FooterTransactions arguments are caption, amount, balance, interest,
                        // partial payment and money.
                        FooterTransactions footerTransactions = new FooterTransactions(Lang.SalesTotal, amount, balance, moraAmount, partialPayment, customerAccount.MoneyName!);
                        _rptItems.Add(new RptItem(typeof(FooterTransactions), footerTransactions, decimalPlaces));
                    }

                    // Pre-sale invoices are matched on the exact value "presale" and sorted the
                    // same way as sales.
                    var pendingInvoicePreSales = customerAccount.PendingInvoices.Where(x => x.TransactionType == "presale")
                        .OrderBy(x => x.ReleaseDate).ThenBy(x => x.ExpireDate).ToList();
                    if (pendingInvoicePreSales.Count > 0 )
                    {
                        string title = $"{Lang.TransactionType}: " + Lang.PreSale;

                        _rptItems.Add(new RptItem(typeof(CustomerDebtTransactionType),
                            new CustomerDebtTransactionType(title, customerAccount), decimalPlaces));
                        foreach (var invoice in pendingInvoicePreSales)
                        {
                            _rptItems.Add(new RptItem(typeof(PendingInvoice), invoice, decimalPlaces));
                        }
                        decimal amount = pendingInvoicePreSales.Sum(x => x.TotalNet);
                        decimal partialPayment = pendingInvoicePreSales.Sum(x => x.PartialPayment);
                        decimal moraAmount = pendingInvoicePreSales.Sum(x => x.InterestOnArrears);
                        decimal balance = pendingInvoicePreSales.Sum(x => x.Balance);
                        FooterTransactions footerTransactions = new FooterTransactions(Lang.PreSaleTotal, amount, balance, moraAmount, partialPayment, customerAccount.MoneyName!);
                        _rptItems.Add(new RptItem(typeof(FooterTransactions), footerTransactions, decimalPlaces));
                    }
                }
                // Closes the customer group after both sections of every account.
                _rptItems.Add(new RptItem(typeof(ReportLine), ReportLine.EndGroup, decimalPlaces));
            }
            // The grand totals sum every pending invoice, including any whose TransactionType is
            // neither "sale" nor "presale", even though such invoices get no row in this report.
            decimal totalAmount = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.TotalNet);
            decimal totalBalance = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.Balance);
            decimal totalMoraAmout = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
                .Sum(z => z.InterestOnArrears);
            decimal totalPartialPayment = reportParam.Collection.SelectMany(x => x.CustomerAccounts.SelectMany(y => y.PendingInvoices))
            .Sum(z => z.PartialPayment);
            string money = reportParam.Collection.SelectMany(x => x.CustomerAccounts).Select(x => x.MoneyName).FirstOrDefault() ?? "null";
            Totales grandTotals = new Totales(totalAmount, totalBalance, totalMoraAmout, totalPartialPayment, money);
            _rptItems.Add(new RptItem(typeof(ReportLine), new Tuple<int, Totales, decimal>(2, grandTotals, decimalPlaces), decimalPlaces));
            PrintDocument = new PrintDocument();
            PaperSize intFarosA4 = PrintDocument.PrinterSettings.PaperSizes.Cast<PaperSize>().Where(x => x.RawKind == (int)PaperKind.A4).FirstOrDefault();
            PrintDocument.DefaultPageSettings.Landscape = false;
            PrintDocument.DefaultPageSettings.PaperSize = intFarosA4;
            PrintDocument.DefaultPageSettings.Margins = new Margins(20, 15, 10, 35); // Establecer márgenes
            PrintDocument.BeginPrint += PrintDocument_BeginPrint;
            // SaleAndPreSaleDebtDocument_PrintPage is the only handler with a branch for section
            // headings and FooterTransactions rows.
            PrintDocument.PrintPage += SaleAndPreSaleDebtDocument_PrintPage;
        }
        /// <summary>
        /// Draws one page of the report built by GenerateCustomerDebts. It first redraws the
        /// company header, then draws rows from _rowIndex onward, with each row type moving the
        /// vertical position by its own height. It stops when a page is full or the rows run out.
        /// If the loop ends without a page break, HasMorePages stays false and the print run ends.
        /// </summary>
        private void SalesDebtDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // The drawing area is 20 units narrower than MarginBounds. Lines, boxes and centred
            // text use this narrower width.
            Rectangle marginBounds = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width - 20, e.MarginBounds.Height);
            float vPosition = marginBounds.Y;
            float hPosition = marginBounds.X; // Posición horizontal
            // Font heights are measured against this page's Graphics, so vertical spacing follows
            // the printer's resolution.
            var fh = new FontHeights(_fontSmall8.GetHeight(e.Graphics), _fontMedium.GetHeight(e.Graphics), _fontLarge.GetHeight(e.Graphics));
            e.Graphics.DrawString(_reportHeader.CompanyName, new System.Drawing.Font(_fontMedium, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
            // The date and time are placed at Width - 80 of the narrowed rectangle, which does not
            // add the left margin X.
            e.Graphics.DrawString($"{Lang.Date}: {DateTime.Now.ToShortDateString()}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition);
            vPosition += fh.Medium;
            e.Graphics.DrawString(_reportHeader.CompanyAddress, _fontSmall8, Brushes.Black, hPosition, vPosition);
            e.Graphics.DrawString($"{Lang.Time}: {DateTime.Now.ToShortTimeString()}", _fontSmall8, Brushes.Black,marginBounds.Width - 80, vPosition -5);
            // _pages is 1 on the first page after BeginPrint and goes up by one at each page
            // break, so every page shows its own number.
            e.Graphics.DrawString($"Page: {_pages}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition + 8);
            vPosition += fh.Small;
            e.Graphics.DrawString($"{Lang.RUC}:{_reportHeader.CompanyRuc}", _fontSmall8, Brushes.Black, hPosition, vPosition);
            vPosition += fh.Small;
            // The report title is centred across the narrowed width, inside a box one large line
            // high.
            e.Graphics.DrawString(_reportHeader.Title.ToUpper(), _fontLarge, Brushes.Black, new Rectangle(marginBounds.X, (int)Math.Round(vPosition), marginBounds.Width, fh.LargeInt), CenterFormat);
            vPosition += fh.Large;
            // When there is no date range the line is left blank, but the vertical advance below
            // still reserves its space, so the rows start at the same height either way.
            if (!String.IsNullOrEmpty(_reportHeader.DateInfoTitle))
                e.Graphics.DrawString(_reportHeader.DateInfoTitle, _fontMedium, Brushes.Black, new Rectangle(marginBounds.X, (int)Math.Round(vPosition), marginBounds.Width, fh.MediumInt), CenterFormat);
            vPosition += fh.Large;
            vPosition += fh.Small;
            // The header is drawn again on every page, and rows continue from the cursor left by
            // the previous page.
            while (_rowIndex < _rptItems.Count)
            {
                var row = _rptItems[_rowIndex];
                // A customer block takes two lines of four fields each. Fields start at offsets 0,
                // 220, 390 and 560 from the left margin, and Truncate caps each text field at 27
                // to 34 characters so it stays inside its slot.
                if(row.TypeRow == typeof(CustomerDebt) && row.Valueobject is CustomerDebt customer)
                {
                    // Nombre del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Customer}: {customer.FullName}", 34), new System.Drawing.Font(_fontSmall8, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
                    hPosition += 220;
                    // Ruc del cliente
                    e.Graphics.DrawString($"{Lang.RUC}: {customer.Ruc}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    //Telefono del cliente 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.PhoneNumber}: {customer.Telephone}", 34), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    //Ciudad del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.City}: {customer.City}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    // hPosition is put back to the margin before the next line, and each branch
                    // must leave it there for the row that follows.
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                    // Direccion del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Address}: {customer.Address}", 34), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 220;
                    //Sucursal 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Branch}: {customer.Branch}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    // Route 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Route}: {customer.Route}", 27), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    // Categoria de cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Category}: {customer.Category}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                }
                // An account row prints the account number and money, then a boxed column header
                // line. The header offsets are cumulative: Date at 0, Expiration at 65, Number at
                // 150, Invoice at 225, and so on.
                if (row.TypeRow == typeof(CustomerDebtAccount) && row.Valueobject is CustomerDebtAccount customerAccount)
                {
                    vPosition += fh.Small;
                    // D7 pads the account number with zeros to seven digits. For example, 42
                    // prints as 0000042.
                    e.Graphics.DrawString($"{Lang.AccountNumber} : {customerAccount.AccountNum:D7}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 200;
                    e.Graphics.DrawString($"{Lang.Money} : " + customerAccount.MoneyName, new System.Drawing.Font(_fontSmall8, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Medium;
                    // The box is one medium line high and spans the narrowed width. The column
                    // titles are drawn 2 units below its top edge.
                    e.Graphics.DrawRectangle(new System.Drawing.Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, marginBounds.Width, fh.Medium);
                    vPosition += 2;
                    hPosition = marginBounds.X;

                    e.Graphics.DrawString($"{Lang.Date}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 65;
                    e.Graphics.DrawString($"{Lang.Expiration}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 85;
                    e.Graphics.DrawString($"{Lang.Number}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 75;
                    e.Graphics.DrawString($"{Lang.Invoice}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{Lang.Fees}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 43;
                    e.Graphics.DrawString($"{Lang.delay}", _fontSmall8, Brushes.Black, hPosition, vPosition);//Retraso
                    hPosition += 45;
                    e.Graphics.DrawString($"OPT" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 60;
                    e.Graphics.DrawString($"{Lang.Amount}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 110;
                    e.Graphics.DrawString($"{Lang.partial}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 90;
                    e.Graphics.DrawString($"{Lang.Interest}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 90;
                    e.Graphics.DrawString($"{Lang.Balance}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Small;
                    vPosition += 3;
                    hPosition = marginBounds.X;
                }
                // An invoice row uses its own offsets, which are not the same as the header
                // offsets. Numbers are drawn into fixed-width rectangles with CenterFormat or
                // RightFormat, so values of different lengths line up on the same edge.
                if (row.TypeRow == typeof(PendingInvoice) && row.Valueobject is PendingInvoice porder)
                {
                    e.Graphics.DrawString($"{porder.ReleaseDate.ToShortDateString()}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{porder.ExpireDate.ToShortDateString()}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 60;
                    e.Graphics.DrawString($"{porder.Id:D7}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), CenterFormat);
                    hPosition += 70;
                    // Only an invoice number that is present and not zero is printed, using the
                    // pattern 000-000-0000000. For example, 10010000042 prints as 001-001-0000042.
                    var invoice = porder.Invoice.HasValue && porder.Invoice.Value != 0 ? porder.Invoice.Value.ToString("000-000-0000000") : "";
                    e.Graphics.DrawString($"{invoice}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), CenterFormat);
                    hPosition += 90;
                    e.Graphics.DrawString($"{porder.NumberFees}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 40, fh.SmallInt), RightFormat);
                    hPosition += 35;
                    e.Graphics.DrawString($"{porder.DaysLate}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 50, fh.SmallInt), RightFormat);
                    hPosition += 35;
                    // The operation type initials are treated as empty when null and cut to 4
                    // characters so they fit the 50-unit column.
                    e.Graphics.DrawString($"{StringHelper.Truncate(porder.OperationTypeInitials ??"", 4)}" ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 50, fh.SmallInt), RightFormat);
                    hPosition += 40;
                    // Every amount on this row uses the decimal places stored in the RptItem. With
                    // 2 places the format string is "N2", so 1234.5 prints as 1,234.50 with the
                    // digit grouping of the current culture.
                    var decimals = row.DecimalPlaces;
                    e.Graphics.DrawString(porder.TotalNet.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 90, fh.SmallInt), RightFormat);
                    hPosition += 103;
                    e.Graphics.DrawString(porder.PartialPayment.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 90, fh.SmallInt), RightFormat);
                    hPosition += 100;
                    e.Graphics.DrawString(porder.InterestOnArrears.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), RightFormat);
                    hPosition += 85;
                    e.Graphics.DrawString(porder.Balance.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), RightFormat);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                }
                // A per-account total row draws a full-width rule at its top edge, then the label
                // and the four sums, starting 390 units from the margin.
                if (row.TypeRow == typeof(Totales) && row.Valueobject is Totales totales)
                {
                    vPosition += 2;
                    var decimals = row.DecimalPlaces;
                    e.Graphics.DrawLine(new Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
                    e.Graphics.DrawString($"{ Lang.TotalPerCustomer} {totales.Money.ToLowerInvariant()}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 390;
                    // The total columns are 100 to 110 units wide and step by 105, 80 and 95. They
                    // are placed to sit under the Amount, Partial, Interest and Balance columns of
                    // the invoice rows.
                    e.Graphics.DrawString(totales.Amount.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 105;
                    e.Graphics.DrawString(totales.PartialPayment.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 80;
                    e.Graphics.DrawString(totales.Interest.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 110, fh.SmallInt), RightFormat);
                    hPosition += 95;
                    e.Graphics.DrawString(totales.Balance.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition = marginBounds.X;
                    // Only 5 units are added after a total row. The group end marker or the next
                    // account row supplies the rest of the gap.
                    vPosition += 5;
                }
                // The group end marker draws nothing; it only leaves 25 units of space before the
                // next customer.
                if (row.TypeRow == typeof(ReportLine) && row.Valueobject is ReportLine.EndGroup)
                {                    
                    vPosition += 25;
                }
                // The grand total row prints only the overall balance, together with the
                // lower-cased money name, starting 600 units from the margin.
                if (row.TypeRow == typeof(ReportLine) && row.Valueobject is Tuple<int, Totales, decimal> footer)
                {
                    var grandTotales = footer.Item2;
                    var decimals = (int)footer.Item3;
                    hPosition += 600;
                    var balance = grandTotales.Balance.EmptyIfZero($"N{decimals}");
                    e.Graphics.DrawString($"{Lang.Total} {grandTotales.Money.ToLowerInvariant()}: {balance} ", _fontSmallBold, Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Small;
                    hPosition = marginBounds.X;
                }
                // The cursor moves past the row before the page check. A row already drawn is
                // therefore never drawn again on the next page, and rows are never split across
                // pages.
                _rowIndex++;
                // At least 50 units must remain above the bottom margin after the last drawn row.
                // Example: with a bottom of 1100 and the position at 1060, 1110 > 1100, so the
                // page ends here and this handler is called again for the next page.
                if (vPosition + 50 > e.MarginBounds.Bottom)
                {
                    _pages++;
                    e.HasMorePages = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Draws one page of the credit pre-sale report. It paginates the same way as
        /// SalesDebtDocument_PrintPage and uses the same header and customer block. Its account and
        /// invoice rows leave out the invoice number and operation type columns, and the column
        /// offsets are adjusted to match.
        /// </summary>
        private void PreSaleDebtDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle marginBounds = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, e.MarginBounds.Width - 20, e.MarginBounds.Height);
            float vPosition = marginBounds.Y;
            float hPosition = marginBounds.X; // Posición horizontal
            var fh = new FontHeights(_fontSmall8.GetHeight(e.Graphics), _fontMedium.GetHeight(e.Graphics), _fontLarge.GetHeight(e.Graphics));
            e.Graphics.DrawString(_reportHeader.CompanyName, new System.Drawing.Font(_fontMedium, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
            e.Graphics.DrawString($"{Lang.Date}: {DateTime.Now.ToShortDateString()}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition);
            vPosition += fh.Medium;
            e.Graphics.DrawString(_reportHeader.CompanyAddress, _fontSmall8, Brushes.Black, hPosition, vPosition);
            e.Graphics.DrawString($"{Lang.Time}: {DateTime.Now.ToShortTimeString()}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition - 5);
            e.Graphics.DrawString($"Page: {_pages}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition + 8);
            vPosition += fh.Small;
            e.Graphics.DrawString($"{Lang.RUC}:{_reportHeader.CompanyRuc}", _fontSmall8, Brushes.Black, hPosition, vPosition);
            vPosition += fh.Small;
            e.Graphics.DrawString(_reportHeader.Title.ToUpper(), _fontLarge, Brushes.Black, new Rectangle(marginBounds.X, (int)Math.Round(vPosition), marginBounds.Width, fh.LargeInt), CenterFormat);
            vPosition += fh.Large;
            if (!String.IsNullOrEmpty(_reportHeader.DateInfoTitle))
                e.Graphics.DrawString(_reportHeader.DateInfoTitle, _fontMedium, Brushes.Black, new Rectangle(marginBounds.X, (int)Math.Round(vPosition), marginBounds.Width, fh.MediumInt), CenterFormat);
            vPosition += fh.Large;
            vPosition += fh.Small;
            while (_rowIndex < _rptItems.Count)
            {
                var row = _rptItems[_rowIndex];
                if (row.TypeRow == typeof(CustomerDebt) && row.Valueobject is CustomerDebt customer)
                {
                    // Nombre del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Customer}: {customer.FullName}", 34), new System.Drawing.Font(_fontSmall8, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
                    hPosition += 220;
                    // Ruc del cliente
                    e.Graphics.DrawString($"{Lang.RUC}: {customer.Ruc}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    //Telefono del cliente 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.PhoneNumber}: {customer.Telephone}", 34), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    //Ciudad del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.City}: {customer.City}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                    // Direccion del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Address}: {customer.Address}", 34), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 220;
                    //Sucursal 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Branch}: {customer.Branch}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    // Route 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Route}: {customer.Route}", 27), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    // Categoria de cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Category}: {customer.Category}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                }
                if (row.TypeRow == typeof(CustomerDebtAccount) && row.Valueobject is CustomerDebtAccount customerAccount)
                {
                    vPosition += fh.Small;
                    e.Graphics.DrawString($"{Lang.AccountNumber}: {customerAccount.AccountNum:D7}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 200;
                    e.Graphics.DrawString($"{Lang.Money}: " + customerAccount.MoneyName, new System.Drawing.Font(_fontSmall8, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Medium;
                    e.Graphics.DrawRectangle(new System.Drawing.Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, marginBounds.Width, fh.Medium);
                    vPosition += 2;
                    hPosition = marginBounds.X;

                    e.Graphics.DrawString($"{Lang.Date}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{Lang.Expiration}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 90;
                    e.Graphics.DrawString($"{Lang.Number}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    // The two separate advances leave a 160-unit gap after Number and before Fees,
                    // so the remaining column titles sit over their values.
                    hPosition += 90;
                    hPosition += 70;
                    e.Graphics.DrawString($"{Lang.Fees}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 50;
                    e.Graphics.DrawString($"{Lang.delay}", _fontSmall8, Brushes.Black, hPosition, vPosition);//Retraso
                    hPosition += 75;
                    e.Graphics.DrawString($"{Lang.Amount}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 110;
                    e.Graphics.DrawString($"{Lang.partial}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 90;
                    e.Graphics.DrawString($"{Lang.Interest}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 95;
                    e.Graphics.DrawString($"{Lang.Balance}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Small;
                    vPosition += 3;
                    hPosition = marginBounds.X;
                }
                if (row.TypeRow == typeof(PendingInvoice) && row.Valueobject is PendingInvoice porder)
                {
                    e.Graphics.DrawString($"{porder.ReleaseDate.ToShortDateString()}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{porder.ExpireDate.ToShortDateString()}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{porder.Id:D7}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), CenterFormat);
                    // The 80 and 90 advances together skip the space that the sales report uses
                    // for the invoice number.
                    hPosition += 80;
                    hPosition += 90;
                    e.Graphics.DrawString($"{porder.NumberFees}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 40, fh.SmallInt), RightFormat);
                    hPosition += 40;
                    e.Graphics.DrawString($"{porder.DaysLate}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 50, fh.SmallInt), RightFormat);
                    hPosition += 50;
                    var decimals = row.DecimalPlaces;
                    e.Graphics.DrawString(porder.TotalNet.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 90, fh.SmallInt), RightFormat);
                    // The amount columns here step by 105, 100 and 88, which differs slightly from
                    // the sales handler, to match this report's header offsets.
                    hPosition += 105;
                    e.Graphics.DrawString(porder.PartialPayment.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 90, fh.SmallInt), RightFormat);
                    hPosition += 100;
                    e.Graphics.DrawString(porder.InterestOnArrears.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), RightFormat);
                    hPosition += 88;
                    e.Graphics.DrawString(porder.Balance.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), RightFormat);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                }
                if (row.TypeRow == typeof(Totales) && row.Valueobject is Totales totales)
                {
                    vPosition += 2;
                    var decimals = row.DecimalPlaces;
                    e.Graphics.DrawLine(new Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
                    e.Graphics.DrawString($"{Lang.TotalPerCustomer} {totales.Money.ToLowerInvariant()}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 390;
                    e.Graphics.DrawString(totales.Amount.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 105;
                    e.Graphics.DrawString(totales.PartialPayment.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 80;
                    e.Graphics.DrawString(totales.Interest.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 110, fh.SmallInt), RightFormat);
                    // A step of 98 instead of 95 places the balance total under this report's
                    // Balance column.
                    hPosition += 98;
                    e.Graphics.DrawString(totales.Balance.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition = marginBounds.X;
                    vPosition += 5;
                }
                if (row.TypeRow == typeof(ReportLine) && row.Valueobject is ReportLine.EndGroup)
                {
                    // This report leaves 20 units between customers, where the sales report leaves
                    // 25.
                    vPosition += 20;
                }
                if (row.TypeRow == typeof(ReportLine) && row.Valueobject is Tuple<int, Totales, decimal> footer)
                {
                    var grandTotales = footer.Item2;
                    var decimals = (int)footer.Item3;
                    hPosition += 600;
                    var balance = grandTotales.Balance.EmptyIfZero($"N{decimals}");
                    e.Graphics.DrawString($"{Lang.Total} {grandTotales.Money.ToLowerInvariant()}: {balance} ", _fontSmallBold, Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Small;
                    hPosition = marginBounds.X;
                }
                _rowIndex++;
                if (vPosition + 50 > e.MarginBounds.Bottom)
                {
                    _pages++;
                    e.HasMorePages = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Draws one page of the summary report. The header comes from _companyRTO and the title is
        /// fixed to the customer debts report text. After a ruled column header, each customer gets
        /// one line, and the final customer is followed by grand totals. Pages break with the same
        /// 50-unit rule as the detailed reports, and the shared _rowIndex indexes
        /// _customerDebtsSummary.
        /// </summary>
        private void CustomerDebtSummary_PrintPage(object sender, PrintPageEventArgs e)
        {
            Rectangle marginBounds = new Rectangle(e.MarginBounds.X, e.MarginBounds.Y, (e.MarginBounds.Width - 20), e.MarginBounds.Height);
            float vPosition = marginBounds.Y;
            float hPosition = marginBounds.X; // Posición horizontal
            // Sets the base font height fields used below instead of the FontHeights helper the other
            // reports use.
            this.SetFontHeight(e.Graphics);
            // Rounded whole-unit line heights, used as the heights of the title box and the amount
            // rectangles.
            var lineHeightTitle = (int)Math.Round(_fhLarge);
            var lineHeightTitleMedium = (int)Math.Round(_fhMedium);
            var lineHeightTitleSmall = (int)Math.Round(_fhSmall);
            // The company data is read through an explicit cast to CompanyDto each time it is
            // used.
            e.Graphics.DrawString($"{((CompanyDto)_companyRTO).Name}", new System.Drawing.Font(_fontMedium, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
            e.Graphics.DrawString($"{Lang.Date}: {DateTime.Now.ToShortDateString()}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition);
            vPosition += _fhMedium;
            e.Graphics.DrawString($"{((CompanyDto)_companyRTO).Address}", _fontSmall8, Brushes.Black, hPosition, vPosition);
            e.Graphics.DrawString($"{Lang.Time}: {DateTime.Now.ToShortTimeString()}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition - 5);
            e.Graphics.DrawString($"Page: {_pages}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition + 8);
            e.Graphics.DrawString($"{((CompanyDto)_companyRTO).Address}", _fontSmall8, Brushes.Black, hPosition, vPosition);
            vPosition += _fhSmall;
            e.Graphics.DrawString($"{Lang.RUC}:{((CompanyDto)_companyRTO).Ruc}", _fontSmall8, Brushes.Black, hPosition, vPosition);
            vPosition += _fhSmall;
            // The title is drawn inside a centred box one large line high, and two large lines are
            // then advanced to leave room before the column header rule.
            e.Graphics.DrawString($"{Lang.CustomerDebtsReport.ToUpper()}", _fontLarge, Brushes.Black, new Rectangle(marginBounds.X, (int)Math.Round(vPosition), marginBounds.Width, lineHeightTitle), _centerFormat);
            vPosition += _fhLarge;
            vPosition += _fhLarge;
            e.Graphics.DrawLine(new System.Drawing.Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
            vPosition += 5;
            // The column titles start 5 units in from the margin, but the data rows start at the
            // margin itself.
            hPosition += 5;
            e.Graphics.DrawString($"{Lang.RUC}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
            hPosition += 70;
            // Razon del cliente
            e.Graphics.DrawString($"{Lang.Customer}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
            hPosition += 180;
            e.Graphics.DrawString($"{Lang.PhoneNumber}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
            hPosition += 75;
            e.Graphics.DrawString($"{Lang.Address}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
            hPosition += 125;
            e.Graphics.DrawString($"{Lang.City}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
            hPosition += 130;
            e.Graphics.DrawString($"{Lang.PreSale}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
            hPosition += 140;
            e.Graphics.DrawString($"{Lang.Sales}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
            hPosition = marginBounds.X;
            vPosition += _fhMedium;
            e.Graphics.DrawLine(new System.Drawing.Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
            vPosition += 5;

            // One summary entry is drawn per loop pass. The RUC, name, phone, address and city are
            // cut to 12, 30, 15, 20 and 12 characters to fit their slots.
            while (_rowIndex < _customerDebtsSummary.Count)
            {
                var customerDebt = _customerDebtsSummary[_rowIndex];
                // Ruc del cliente
                e.Graphics.DrawString(StringHelper.Truncate($"{customerDebt.Ruc}" ?? "", 12), _fontSmall, Brushes.Black, hPosition, vPosition);
                hPosition += 70;
                // Nombre de cliente
                e.Graphics.DrawString(StringHelper.Truncate($"{customerDebt.FullName}" ?? "", 30), _fontSmall, Brushes.Black, hPosition, vPosition);
                hPosition += 180;
                // Telefono del cliente
                e.Graphics.DrawString(StringHelper.Truncate($"{customerDebt.Telephone}" ?? "", 15), _fontSmall, Brushes.Black, hPosition, vPosition);
                hPosition += 75;
                // Direccion del cliente
                e.Graphics.DrawString(StringHelper.Truncate($"{customerDebt.Address}" ?? "", 20), _fontSmall, Brushes.Black, hPosition, vPosition);
                hPosition += 120;
                //Ciudad del cliente
                e.Graphics.DrawString(StringHelper.Truncate($"{customerDebt.City}" ?? "", 12), _fontSmall, Brushes.Black, hPosition, vPosition);
                // Each customer's amounts use that customer's own DecimalPlaces. The grand totals
                // below use the decimals of the last customer.
                var decimals = customerDebt.DecimalPlaces;
                hPosition += 90;
                // The pre-sale debt and the sale debt are right-aligned in 100-unit rectangles, 90
                // and 220 units past the city column.
                e.Graphics.DrawString(customerDebt.TotalPreSaleDebt.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, lineHeightTitleSmall), _rightFormat);
                hPosition += 130;
                e.Graphics.DrawString(customerDebt.TotalDebt.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, lineHeightTitleSmall), _rightFormat);
                // The grand total block is drawn only while the last entry is printed, so it
                // always follows the final customer line on the same page.
                if (_rowIndex == _customerDebtsSummary.Count - 1)
                {
                    vPosition += _fhMedium;
                    e.Graphics.DrawLine(new System.Drawing.Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
                    vPosition += 5;
                    // The totals add up every entry in the list, not just those on the current
                    // page. The money label comes from the last entry.
                    var totalPretSaleDebt = _customerDebtsSummary.Sum(x => x.TotalPreSaleDebt);
                    var totalSaleDebt = _customerDebtsSummary.Sum(x => x.TotalDebt);
                    // The total positions are measured back from the narrowed width, which keeps
                    // them under the two amount columns.
                    hPosition = marginBounds.Width - 350;
                    e.Graphics.DrawString($"{Lang.Total} {Lang.Money}: {customerDebt.MoneyName}", _fontSmall, Brushes.Black, hPosition, vPosition);
                    hPosition = marginBounds.Width - 215;
                    e.Graphics.DrawString(totalPretSaleDebt.EmptyIfZero($"N{decimals}") ?? "", _fontSmallBold, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, lineHeightTitleSmall), _rightFormat);
                    hPosition = marginBounds.Width - 85;
                    e.Graphics.DrawString(totalSaleDebt.EmptyIfZero($"N{decimals}") ?? "", _fontSmallBold, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, lineHeightTitleSmall), _rightFormat);
                    hPosition = marginBounds.X;
                    vPosition += _fhMedium;
                }
                hPosition = marginBounds.X;
                // Every customer line takes one medium line height, including the last one after
                // its total block.
                vPosition += _fhMedium;
                _rowIndex++;
                // The page check comes after the cursor has moved on, so each summary line is
                // printed exactly once.
                if (vPosition + 50 > e.MarginBounds.Bottom)
                {
                    // "Continúa ..." is printed only when at least two entries remain. Example:
                    // with 10 entries and the break after index 7, _rowIndex is 8 and 8 < 9 is
                    // true; after index 8, _rowIndex is 9 and no marker is printed.
                    if (_rowIndex < _customerDebtsSummary.Count - 1)
                    {
                        vPosition += 3;
                        e.Graphics.DrawLine(new System.Drawing.Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
                        vPosition += 5;
                        e.Graphics.DrawString($"Continúa ...", _fontSmall, Brushes.Black, (float)(marginBounds.Width - 60), vPosition);
                    }
                    _pages++;
                    e.HasMorePages = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Draws one page of the receivables report with sales and pre-sale sections. It paginates
        /// like the other detailed handlers, but the drawing area is moved 5 units left. It handles
        /// section heading rows and FooterTransactions subtotal rows instead of plain account rows.
        /// </summary>
        private void SaleAndPreSaleDebtDocument_PrintPage(object sender, PrintPageEventArgs e)
        {
            // Moving X left by 5 moves every margin-relative position, including the rules and
            // boxes, 5 units to the left.
            Rectangle marginBounds = new Rectangle(e.MarginBounds.X - 5, e.MarginBounds.Y, e.MarginBounds.Width - 20, e.MarginBounds.Height);
            float vPosition = marginBounds.Y;
            float hPosition = marginBounds.X; // Posición horizontal
            var fh = new FontHeights(_fontSmall8.GetHeight(e.Graphics), _fontMedium.GetHeight(e.Graphics), _fontLarge.GetHeight(e.Graphics));
            e.Graphics.DrawString(_reportHeader.CompanyName, new System.Drawing.Font(_fontMedium, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
            e.Graphics.DrawString($"{Lang.Date}: {DateTime.Now.ToShortDateString()}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition);
            vPosition += fh.Medium;
            e.Graphics.DrawString(_reportHeader.CompanyAddress, _fontSmall8, Brushes.Black, hPosition, vPosition);
            e.Graphics.DrawString($"{Lang.Time}: {DateTime.Now.ToShortTimeString()}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition - 5);
            e.Graphics.DrawString($"Page: {_pages}", _fontSmall8, Brushes.Black, marginBounds.Width - 80, vPosition + 8);
            vPosition += fh.Small;
            e.Graphics.DrawString($"{Lang.RUC}:{_reportHeader.CompanyRuc}", _fontSmall8, Brushes.Black, hPosition, vPosition);
            vPosition += fh.Small;
            e.Graphics.DrawString(_reportHeader.Title.ToUpper(), _fontLarge, Brushes.Black, new Rectangle(marginBounds.X, (int)Math.Round(vPosition), marginBounds.Width, fh.LargeInt), CenterFormat);
            vPosition += fh.Large;
            if (!String.IsNullOrEmpty(_reportHeader.DateInfoTitle))
                e.Graphics.DrawString(_reportHeader.DateInfoTitle, _fontMedium, Brushes.Black, new Rectangle(marginBounds.X, (int)Math.Round(vPosition), marginBounds.Width, fh.MediumInt), CenterFormat);
            vPosition += fh.Large;
            vPosition += fh.Small;
            while (_rowIndex < _rptItems.Count)
            {
                var row = _rptItems[_rowIndex];
                if (row.TypeRow == typeof(CustomerDebt) && row.Valueobject is CustomerDebt customer)
                {
                    // Nombre del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Customer}: {customer.FullName}", 34), new System.Drawing.Font(_fontSmall8, FontStyle.Bold), Brushes.Black, hPosition, vPosition);
                    hPosition += 220;
                    // Ruc del cliente
                    e.Graphics.DrawString($"{Lang.RUC}: {customer.Ruc}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    //Telefono del cliente 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.PhoneNumber}: {customer.Telephone}", 34), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    //Ciudad del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.City}: {customer.City}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                    // Direccion del cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Address}: {customer.Address}", 34), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 220;
                    //Sucursal 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Branch}: {customer.Branch}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    // Route 
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Route}: {customer.Route}", 27), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 170;
                    // Categoria de cliente
                    e.Graphics.DrawString(StringHelper.Truncate($"{Lang.Category}: {customer.Category}", 30), _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                }
                // A section heading prints the account number, money and section title in bold on
                // one line, then a boxed column header that includes internal control and invoice
                // columns.
                if (row.TypeRow == typeof(CustomerDebtTransactionType) && row.Valueobject is CustomerDebtTransactionType customerAccount)
                {
                    vPosition += fh.Small;
                    e.Graphics.DrawString($"{Lang.AccountNumber}: {customerAccount.DebtAccount.AccountNum:D7}", _fontSmallBold, Brushes.Black, hPosition, vPosition);
                    hPosition += 200;
                    e.Graphics.DrawString($"{Lang.Money}: " + customerAccount.DebtAccount.MoneyName, _fontSmallBold, Brushes.Black, hPosition, vPosition);
                    hPosition += 200;
                    e.Graphics.DrawString(customerAccount.Title ?? "", _fontSmallBold, Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Small;
                    e.Graphics.DrawRectangle(new System.Drawing.Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, marginBounds.Width, fh.Medium);
                    vPosition += 2;
                    hPosition = marginBounds.X;
                    // Inside the box the column titles start 10 units in from the margin.
                    hPosition += 10;
                    e.Graphics.DrawString($"{Lang.Date}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 60;
                    e.Graphics.DrawString($"{Lang.Expiration}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 65;
                    e.Graphics.DrawString($"{Lang.InternalControl}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 110;
                    e.Graphics.DrawString($"{Lang.Invoice}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{Lang.Fees}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 40;
                    e.Graphics.DrawString($"{Lang.delay}", _fontSmall8, Brushes.Black, hPosition, vPosition);//Retraso
                    hPosition += 43;
                    e.Graphics.DrawString($"OPT" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 62;
                    e.Graphics.DrawString($"{Lang.Amount}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 95;
                    e.Graphics.DrawString($"{Lang.partial}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 90;
                    e.Graphics.DrawString($"{Lang.Interest}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 95;
                    e.Graphics.DrawString($"{Lang.Balance}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Small;
                    vPosition += 3;
                    hPosition = marginBounds.X;
                }
                if (row.TypeRow == typeof(PendingInvoice) && row.Valueobject is PendingInvoice porder)
                {
                    e.Graphics.DrawString($"{porder.ReleaseDate.ToShortDateString()}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{porder.ExpireDate.ToShortDateString()}" ?? "", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 70;
                    e.Graphics.DrawString($"{porder.Id:D7}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), CenterFormat);
                    hPosition += 80;
                    // As in the sales report, a missing or zero invoice number prints as an empty
                    // cell, and any other value uses the pattern 000-000-0000000.
                    var invoice = porder.Invoice.HasValue && porder.Invoice.Value != 0 ? porder.Invoice.Value.ToString("000-000-0000000") : "";
                    e.Graphics.DrawString($"{invoice}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), CenterFormat);
                    hPosition += 90;
                    e.Graphics.DrawString($"{porder.NumberFees}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 40, fh.SmallInt), RightFormat);
                    hPosition += 30;
                    e.Graphics.DrawString($"{porder.DaysLate}", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 50, fh.SmallInt), RightFormat);
                    hPosition += 35;
                    // The initials are printed in full here, without the 4-character cut used by
                    // the sales report, so a longer value is clipped by its 50-unit rectangle.
                    e.Graphics.DrawString($"{porder.OperationTypeInitials}" ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 50, fh.SmallInt), RightFormat);
                    hPosition += 40;
                    var decimals = row.DecimalPlaces;
                    e.Graphics.DrawString(porder.TotalNet.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 90, fh.SmallInt), RightFormat);
                    hPosition += 90;
                    e.Graphics.DrawString(porder.PartialPayment.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 90, fh.SmallInt), RightFormat);
                    hPosition += 100;
                    e.Graphics.DrawString(porder.InterestOnArrears.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), RightFormat);
                    hPosition += 88;
                    e.Graphics.DrawString(porder.Balance.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 80, fh.SmallInt), RightFormat);
                    hPosition = marginBounds.X;
                    vPosition += fh.Small;
                }
                // A section subtotal draws a rule, a caption with the money name, and the four
                // sums starting at 406. It then leaves 25 units so the next section heading stands
                // apart.
                if (row.TypeRow == typeof(FooterTransactions) && row.Valueobject is FooterTransactions footerTransactions)
                {
                    vPosition += 5;
                    var decimals = row.DecimalPlaces;
                    e.Graphics.DrawLine(new Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
                    e.Graphics.DrawString($"{footerTransactions.FooterCaption} - {Lang.Money}: {footerTransactions.Money.ToLowerInvariant()}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 406;
                    e.Graphics.DrawString(footerTransactions.Amount.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 90;
                    e.Graphics.DrawString(footerTransactions.PartialPayment.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 80;
                    e.Graphics.DrawString(footerTransactions.Interest.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 110, fh.SmallInt), RightFormat);
                    hPosition += 98;
                    e.Graphics.DrawString(footerTransactions.Balance.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition = marginBounds.X;
                    vPosition += 25;
                }
                if (row.TypeRow == typeof(Totales) && row.Valueobject is Totales totales)
                {
                    vPosition += 2;
                    var decimals = row.DecimalPlaces;
                    e.Graphics.DrawLine(new Pen(Brushes.Black, _lineWidth), marginBounds.X, vPosition, (marginBounds.X + marginBounds.Width), vPosition);
                    e.Graphics.DrawString($"{Lang.TotalPerCustomer} {totales.Money.ToLowerInvariant()}", _fontSmall8, Brushes.Black, hPosition, vPosition);
                    hPosition += 390;
                    e.Graphics.DrawString(totales.Amount.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 105;
                    e.Graphics.DrawString(totales.PartialPayment.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition += 80;
                    e.Graphics.DrawString(totales.Interest.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 110, fh.SmallInt), RightFormat);
                    hPosition += 98;
                    e.Graphics.DrawString(totales.Balance.EmptyIfZero($"N{decimals}") ?? "", _fontSmall8, Brushes.Black, new Rectangle(hPosition.ToInt(), vPosition.ToInt(), 100, fh.SmallInt), RightFormat);
                    hPosition = marginBounds.X;
                    vPosition += 5;
                }
                // This report leaves 15 units between customers.
                if (row.TypeRow == typeof(ReportLine) && row.Valueobject is ReportLine.EndGroup)
                {
                    vPosition += 15;
                }
                if (row.TypeRow == typeof(ReportLine) && row.Valueobject is Tuple<int, Totales, decimal> footer)
                {
                    var grandTotales = footer.Item2;
                    var decimals = (int)footer.Item3;
                    // The grand total starts at 575, which is 25 units further left than in the
                    // other detailed reports.
                    hPosition += 575;
                    var balance = grandTotales.Balance.EmptyIfZero($"N{decimals}");
                    e.Graphics.DrawString($"{Lang.Total} {grandTotales.Money.ToLowerInvariant()}: {balance}", _fontSmallBold, Brushes.Black, hPosition, vPosition);
                    vPosition += fh.Small;
                    hPosition = marginBounds.X;
                }
                _rowIndex++;
                if (vPosition + 50 > e.MarginBounds.Bottom)
                {
                    _pages++;
                    e.HasMorePages = true;
                    return;
                }
            }
        }
        /// <summary>
        /// Runs once per print run, before any page. It restarts page numbering at 1 and the row
        /// cursor at 0, so the same document can be previewed and then printed without losing rows.
        /// </summary>
        private void PrintDocument_BeginPrint(object sender, PrintEventArgs e)
        {
            _pages = 1;
            _rowIndex = 0;
        }
        /// <summary>
        /// Payload for a section heading row: the display title together with the account whose
        /// number and money are printed beside it.
        /// </summary>
        private record CustomerDebtTransactionType(string Title, CustomerDebtAccount DebtAccount) : System.IEquatable<SWFCustomerDebtPrintService.CustomerDebtTransactionType>;
    }
}
