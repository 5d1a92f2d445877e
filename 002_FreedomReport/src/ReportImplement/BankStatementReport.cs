/*
 * Renders a bank account statement to an A4 PDF: a company and account block at the top of each
 * page, then a transactions table with a running balance. The output path comes from the inherited
 * file service and is returned through the out parameter. The file is written when the document
 * closes. Rows are sorted by posted date once to seed the opening balance and again to print them,
 * so both use the same first movement.
 */
using Freedom.Report.BaseReport;
using Freedom.Report.PdfHelpers;
using Freedom.Report.ReportInterface;
using Freedom.Utility;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace Freedom.Report.ReportImplement
{
    /// <summary>
    /// Relies on the cell builders, font-size constants and _fileService inherited from
    /// BasePdfReports.
    /// </summary>
    public class BankStatementReport : BasePdfReports, IBankStatementReport
    {
        private readonly string _fileName = "BankStatementReport.pdf";

        public BankStatementReport() { }

        public bool PrintToPdfBankStatementReport(out string filePath, BankStatementRPT model)
        {
            try
            {
                _fileService.ResetFilePath(_fileName);
                string path = _fileService.GetFullPath(_fileName);
                // Set before any PDF work, so the out parameter is filled whenever the method
                // returns true; on failure the method throws instead.
                filePath = path;

                using PdfWriter writer = new PdfWriter(path);
                PdfDocument pdf = new PdfDocument(writer);
                Document document = new Document(pdf, iText.Kernel.Geom.PageSize.A4);

                PdfFont font = PdfFontFactory.CreateFont("Times-Roman");

                // Five columns let each info row split 3 + 2: the left field spans three columns
                // and the right field two, so every pair fills one row, while the title spans all
                // five.
                Table topTable = new(5);
                topTable.UseAllAvailableWidth();

                topTable
                .AddCell(CellCenter(1, 5, Lang.AccountStatement, FontSize14, 10)
                .SetBorderBottom(new SolidBorder(1)).SetMargin(0).SetPadding(0));

                topTable.AddCell(CellLeft(1, 3, $"{Lang.Company}: {model.CompanyName}", FontSize8, 10));
                topTable.AddCell(CellLeft(1, 2, $"{Lang.Email}: {model.CompanyEmail}", FontSize8, 10));

                topTable.AddCell(CellLeft(1, 3, $"{Lang.Address}: {model.CompanyAddress}", FontSize8, 10));
                topTable.AddCell(CellLeft(1, 2, $"{Lang.PhoneNumber}: {model.CompanyPhone}", FontSize8, 10));

                topTable.AddCell(CellLeft(1, 3, $"{Lang.Bank}: {model.BankName}", FontSize8, 10));
                topTable.AddCell(CellLeft(1, 2, $"{Lang.AccountNumber}: {model.BankAccountNumber}", FontSize8, 10));

                topTable.AddCell(CellLeft(1, 3, $"{Lang.AccountHolder}: {model.AccountHolder}", FontSize8, 10));
                topTable.AddCell(CellLeft(1, 2, $"{Lang.Agency}: {model.Agency}", FontSize8, 10));

                topTable.AddCell(CellLeft(1, 3, $"{Lang.AccountType}: {model.BankAccountTypeName}", FontSize8, 10));
                topTable.AddCell(CellLeft(1, 2, $"{Lang.Money}: {model.MoneyName}", FontSize8, 10));

                topTable.AddCell(CellLeft(1, 3, $"{Lang.DateSince}: {model.DateSince.ToShortDateString()}", FontSize8, 10));
                topTable.AddCell(CellLeft(1, 2, $"{Lang.DateUntil}: {model.DateUntil.ToShortDateString()}", FontSize8, 10));


                // Both handlers run on END_PAGE, so the info block and the footer are drawn on
                // each finished page rather than once as document content.
                var tableHeader = new TableHeaderEventHandler(document, topTable);
                pdf.AddEventHandler(PdfDocumentEvent.END_PAGE, tableHeader);

                var footer = new TextFooterEventHandler(document);
                pdf.AddEventHandler(PdfDocumentEvent.END_PAGE, footer);

                // The relative widths become percentages of their sum, 10.3: Concept gets 3/10.3 ≈
                // 29%, each date column 1/10.3 ≈ 9.7%, and Opt .7/10.3 ≈ 6.8%. The eight entries
                // must match the eight header cells.
                UnitValue[] columnWidth = UnitValue.CreatePercentArray(new float[] { 1f, 1f, 1f, .7f, 3f, 1.2f, 1.2f, 1.2f });
                // The top margin reserves the info block's reported height plus 20 points, so it
                // must be computed after the handler is built from topTable. Margins are set in
                // the order top, right, bottom, left.
                float headerTableHeight = tableHeader.GetTableHeight() + 20;
                document.SetMargins(headerTableHeight, 36, 50, 36);

                Table table = new Table(columnWidth, true);
                table.UseAllAvailableWidth();
                // Header cells print on the first page too and repeat wherever the table continues
                // onto a new page.
                table.SetSkipFirstHeader(false);

                #region Header

                #region HEADER COLUMN

                table
                    .AddHeaderCell(CellLeft(1, 1, Lang.PostedDate.Truncate(0, 12), new SolidBorder(1), FontSize7, 10))
                    .AddHeaderCell(CellLeft(1, 1, Lang.PaymentDate.Truncate(0, 12), new SolidBorder(1), FontSize7, 10))
                    .AddHeaderCell(CellRight(1, 1, Lang.Number, new SolidBorder(1), FontSize7, 10))
                    .AddHeaderCell(CellCenter(1, 1, "Opt", new SolidBorder(1), FontSize7))
                    .AddHeaderCell(CellLeft(1, 1, Lang.Concept, new SolidBorder(1), FontSize7, 10))
                    .AddHeaderCell(CellRight(1, 1, Lang.Debit, new SolidBorder(1), FontSize7, 10))
                    .AddHeaderCell(CellRight(1, 1, Lang.Credit, new SolidBorder(1), FontSize7, 10))
                    .AddHeaderCell(CellRight(1, 1, Lang.Balance, new SolidBorder(1), FontSize7, 10));

                // Seed is the balance before the earliest movement by PostedDate (its Balance less its
                // own credit, plus its debit), or zero when there are none; the loop then applies that
                // movement once. Example: first row Balance 100, Credit 20, Debit 0 prints 100.
                decimal Balance = model.BankStatementRTOs.OrderBy(x => x.PostedDate).Select(x => x.Balance - x.Credit + x.Debit).FirstOrDefault();


                #endregion


                #region BODY TABLE
                // OrderBy is stable, so movements that share a PostedDate keep their input order
                // both here and in the seed, and the first printed row is the one the seed came
                // from.
                foreach (var item in model.BankStatementRTOs.OrderBy(x => x.PostedDate).ToList())
                {
                    table.AddCell(CellLeft(1, 1, item.PostedDate.ToShortDateString(), FontSize8, 10));
                    table.AddCell(CellRight(1, 1, item.PaymentDate.ToShortDateString(), FontSize8, 10));
                    table.AddCell(CellRight(1, 1, item.DockNumber.ToString(), FontSize8, 10));
                    table.AddCell(CellCenter(1, 1, item.OpType, FontSize8, 10));
                    table.AddCell(CellLeft(1, 1, item.Concept.Truncate(0, 25), FontSize8, 10));
                    table.AddCell(CellRight(1, 1, item.Debit.ToString("N2"), FontSize8, 10));
                    table.AddCell(CellRight(1, 1, item.Credit.ToString("N2"), FontSize8, 10));

                    // Credits raise the balance and debits lower it. Example: with a seed of 80, a
                    // credit of 20 prints 100, then a debit of 30 prints 70.
                    Balance = Balance + item.Credit - item.Debit;

                    // The printed balance already includes this row's movement.
                    table.AddCell(CellRight(1, 1, Balance.ToString("N2"), FontSize8, 10));
                }



                #endregion

                #endregion

                document.Add(table);
                // Closing finishes the last page, which fires its END_PAGE handlers, and writes
                // the PDF; the writer is disposed when the method leaves scope.
                document.Close();

                return true;

            }
            catch (Exception ex)
            {
                // Any failure reaches the caller as a plain Exception that carries only the
                // original message.
                throw new Exception(ex.Message);
            }
        }
        
    }
}
