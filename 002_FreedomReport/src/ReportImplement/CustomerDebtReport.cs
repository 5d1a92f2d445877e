/*
 * Writes a customer debt report to the given path as an A4 PDF, grouping fees under each customer
 * and each of that customer's accounts. An END_PAGE handler draws a one-cell title table at the
 * top of every page, and the top margin is sized from that table's height. Everything else sits
 * inside one single-column outer table: an info block for each customer, a summary line for each
 * account and a pink six-column row for each fee. That table is added to the document in one step
 * before closing.
 */
using Freedom.Report.BaseReport;
using Freedom.Report.PdfHelpers;
using Freedom.Report.ReportInterface;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Kernel.Pdf;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;

namespace Freedom.Report.ReportImplement
{
    public class CustomerDebtReport : BasePdfReports, ICustomerDebtReport
    {
        public void GenerateDebtReportPdf(string path, List<CustomerDebtRPT> customerDebts, CompanyRTO companyRTO)
        {
            // Removes an earlier report at the same path before writing; File.Exists returns false
            // for a null or empty path, so such a path reaches PdfWriter unchanged.
            if (File.Exists(path))
            {
                System.IO.File.Delete(path);
            }

            using PdfWriter writer = new PdfWriter(path);
            PdfDocument pdf = new PdfDocument(writer);
            Document document = new Document(pdf, iText.Kernel.Geom.PageSize.A4);

            PdfFont font = PdfFontFactory.CreateFont("Helvetica");


            Table topTable = new(5);
            topTable.UseAllAvailableWidth();

            topTable
            .AddCell(CellCenter(1, 5, Lang.CustomerDebtsReport, FontSize14, 10)
            .SetBorderBottom(new SolidBorder(1)).SetMargin(0).SetPadding(0));


            var tableHeader = new TableHeaderEventHandler(document, topTable);
            pdf.AddEventHandler(PdfDocumentEvent.END_PAGE, tableHeader);

            // The top margin is the title table's reported height plus 20 points, reserving room
            // for the repeated title; the right margin is 36, the bottom 50 and the left 36.
            float headerTableHeight = tableHeader.GetTableHeight() + 20;
            document.SetMargins(headerTableHeight, 36, 50, 36);

            // Three equal columns hold the six customer fields as two rows: customer, RUC and
            // address, then city, route and category.
            UnitValue[] customerInfoTableWidths = UnitValue.CreatePercentArray([33.33f, 33.33f, 33.33f]);

            // With a single column, each nested table added here becomes its own full-width row,
            // so blocks stack in customer, account, fee order.
            Table customerDataTabel = new(1);
            customerDataTabel.UseAllAvailableWidth();

            customerDataTabel.SetBorder(Border.NO_BORDER);
            float zero = 0f;
            customerDataTabel.SetMargins(zero, zero, zero, zero);
            customerDataTabel.SetBorderCollapse(BorderCollapsePropertyValue.COLLAPSE);

            foreach (var debt in customerDebts)
            {
                Table customerInfoTable = new(customerInfoTableWidths);
                customerInfoTable.UseAllAvailableWidth();

                customerInfoTable.SetMargins(0f, 0, 0, 0);
                customerInfoTable.SetBorder(Border.NO_BORDER);
                customerInfoTable.AddCell(CellLeft(0, 0, Lang.Customer + ": " + debt.FullName, FontSize7, 10));
                customerInfoTable.AddCell(CellLeft(0, 0, Lang.RUC + ": " + debt.Ruc, FontSize7, 10));
                customerInfoTable.AddCell(CellLeft(0, 0, Lang.Address + ": " + debt.Address, FontSize7, 10));
                customerInfoTable.AddCell(CellLeft(0, 0, Lang.City + ": " + debt.City, FontSize7, 10));
                customerInfoTable.AddCell(CellLeft(0, 0, Lang.Route + ": " + debt.Route, FontSize7, 10));
                customerInfoTable.AddCell(CellLeft(0, 0, Lang.Category + ": " + debt.Category, FontSize7, 10));

                customerInfoTable.SetMargins(zero, zero, zero, zero);
                customerInfoTable.SetBorderCollapse(BorderCollapsePropertyValue.COLLAPSE);


                // Wrapping the nested table in a borderless cell keeps it from picking up the
                // default cell border.
                customerDataTabel.AddCell(new Cell().Add(customerInfoTable).SetBorder(Border.NO_BORDER));


                // A customer with no accounts, or an account with no fees, adds only its info
                // lines.
                foreach (var customerAccount in debt.CustomerAccounts)
                {
                    Table customerDebtInfoTable = new(4);
                    customerDebtInfoTable.UseAllAvailableWidth();

                    customerDebtInfoTable.SetMargins(0f, 0, 0, 0);
                    customerDebtInfoTable.SetBorder(Border.NO_BORDER);
                    customerDebtInfoTable.AddCell(CellLeft(0, 0, $"{Lang.CustomerAccount}: {customerAccount.AccountNum}-{customerAccount.Name}", FontSize7, 10));
                    customerDebtInfoTable.AddCell(CellLeft(0, 0, Lang.Money + ": " + customerAccount.MoneyName, FontSize7, 10));
                    customerDebtInfoTable.AddCell(CellLeft(0, 0, Lang.Expiration + ": " + customerAccount.EndDate.ToShortDateString(), FontSize7, 10));



                    customerDebtInfoTable.SetMargins(zero, zero, zero, zero);
                    customerDebtInfoTable.SetBorderCollapse(BorderCollapsePropertyValue.COLLAPSE);

                    customerDataTabel.AddCell(new Cell().Add(customerDebtInfoTable).SetBorder(Border.NO_BORDER));

                    // Each fee gets one row: sale date, expiration, sale id zero-padded to seven
                    // digits (42 prints 0000042), invoice formatted by GetInvoice with a pattern,
                    // days late, and the fee value right-aligned.
                    foreach (SaleFeesRTO customerDebt in customerAccount.SaleFees)
                    {
                        float cellHeight = 10.5f;
                        float fontSize = 7.5f;
                        // The background colour is set on the cell that CellTable returns, so the
                        // whole fee row is shaded.
                        customerDataTabel.AddCell(
                            CellTable(0, 0,

                                new Table(6)
                                .AddCell(CellLeft(0, 0, $"{customerDebt.SaleDate.ToShortDateString()}", fontSize, cellHeight))
                                .AddCell(CellLeft(0, 0, $"{customerDebt.Expirate.ToShortDateString()}", fontSize, cellHeight))
                                .AddCell(CellLeft(0, 0, $"{customerDebt.SaleId.ToString("0000000")}", fontSize, cellHeight))
                                .AddCell(CellLeft(0, 0, $"{customerDebt.Invoice.GetInvoice("000-000-0000000")}", fontSize, cellHeight))
                                .AddCell(CellLeft(0, 0, $"{customerDebt.DaysLate}", fontSize, cellHeight))
                                .AddCell(CellRight(0, 0, $"{customerDebt.Feesvalue}", fontSize, cellHeight))
                                .UseAllAvailableWidth()
                                .SetBorder(Border.NO_BORDER)
                                .SetMargins(zero, zero, zero, zero)
                                .SetBorderCollapse(BorderCollapsePropertyValue.COLLAPSE), 14).SetBackgroundColor(ColorConstants.PINK));
                    }

                }
            }
            // The outer table is added only after every customer has been built; with an empty
            // list it holds no rows.
            document.Add(customerDataTabel);
            // Closing completes the final page and writes the file; the writer is disposed when
            // the method returns.
            document.Close();
        }
    }
}
