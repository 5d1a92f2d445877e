/*
 * Writes the bank statement PDF to a fixed file in the report folder and returns true on success.
 * It builds a header table first and hands it to an END_PAGE handler; the measured height of that
 * table then sets the document's top margin. The detail table carries repeating column headings,
 * one row per movement and a closing total row. Closing the document finishes the file, and any
 * failure is rethrown as a new exception with the same message.
 */
using Freedom.Report.BaseReport;
using Freedom.Report.CoreInterface;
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

namespace Freedom.Report.ReportImplement;

public class BankExtractionReport : BasePdfReports, IBankExtractionReport
{
    private readonly string _fileName = "BankExtractionReport.pdf";

    public bool PrintBankExtractionReport(out string filePath, BankExtractionRPT model)
    {
        try
        {
            // Makes sure the report folder exists and removes the previous output, so PdfWriter
            // can create the file at this path.
            _fileService.ResetFilePath(_fileName);
            var path = _fileService.GetFullPath(_fileName);
            // The out value is set before any PDF work; on failure the method throws, so callers
            // use it only after a true result.
            filePath = path;

            // Crear el documento PDF
            using var writer = new PdfWriter(path);
            var document = new PdfDocument(writer);
            Document doc = new Document(document, iText.Kernel.Geom.PageSize.A4);
            PdfFont font = PdfFontFactory.CreateFont("Times-Roman");

            // Five columns let each info row pair a three-column field on the left with a
            // two-column field on the right, so 3 + 2 fills one row; the title spans all five.
            Table rptHeaderTable = new Table(5).UseAllAvailableWidth();
            rptHeaderTable.AddCell(
                CellCenter(1, 5, Lang.BankExtractionReport, FontSize14, 10)
                .SetBorderBottom(new SolidBorder(1))
                .SetMargin(0).SetPadding(0));

            rptHeaderTable.AddCell(CellLeft(1, 3, $"{Lang.Company}: {model.CompanyName}", FontSize8, 10));
            rptHeaderTable.AddCell(CellLeft(1, 2, $"{Lang.Email}: {model.CompanyEmail}", FontSize8, 10));
            rptHeaderTable.AddCell(CellLeft(1, 3, $"{Lang.Address}: {model.CompanyAddress}", FontSize8, 10));
            rptHeaderTable.AddCell(CellLeft(1, 2, $"{Lang.PhoneNumber}: {model.CompanyPhone}", FontSize8, 10));

            rptHeaderTable.AddCell(CellLeft(1, 3, $"{Lang.Bank}: {model.BankName}", FontSize8, 10));
            rptHeaderTable.AddCell(CellLeft(1, 2, $"{Lang.AccountNumber}: {model.BankAccountNumber}", FontSize8, 10));

            rptHeaderTable.AddCell(CellLeft(1, 3, $"{Lang.AccountHolder}: {model.AccountHolder}", FontSize8, 10));
            rptHeaderTable.AddCell(CellLeft(1, 2, $"{Lang.Agency}: {model.Agency}", FontSize8, 10));

            rptHeaderTable.AddCell(CellLeft(1, 3, $"{Lang.AccountType}: {model.BankAccountTypeName}", FontSize8, 10));
            rptHeaderTable.AddCell(CellLeft(1, 2, $"{Lang.Money}: {model.MoneyName}", FontSize8, 10));

            rptHeaderTable.AddCell(CellLeft(1, 3, $"{Lang.DateSince}: {model.DateSince.ToShortDateString()}", FontSize8, 10));
            rptHeaderTable.AddCell(CellLeft(1, 2, $"{Lang.DateUntil}: {model.DateUntil.ToShortDateString()}", FontSize8, 10));

            // Encabezado en cada página
            TableHeaderEventHandler headerHandler = new(doc, rptHeaderTable);
            // END_PAGE fires as each page is finished, including the last page when the document
            // closes, so every page gets the header.
            document.AddEventHandler(PdfDocumentEvent.END_PAGE, headerHandler);

            // Pie de página con texto personalizado
            TextFooterEventHandler textFooterHandler = new(doc);
            document.AddEventHandler(PdfDocumentEvent.END_PAGE, textFooterHandler);


            // The relative widths sum to 22, so payee and concept each get 5/22, about 23% of the
            // row, and the operation type gets 1/22, about 4.5%.
            UnitValue[] cellWidth = UnitValue.CreatePercentArray(new float[] { 2.5f, 2.5f, 2f, 1f, 5f, 5f, 4f });
            // Altura del encabezado + margen adicional
            float headerHeight = 20f + headerHandler.GetTableHeight();

            // This must be set before any content is added; a header 100 points tall gives a
            // 120-point top margin, so the table starts below the space kept for the header.
            doc.SetMargins(headerHeight, 36, 50, 36);
            Table rptDetailTable = new Table(cellWidth, true).UseAllAvailableWidth();

            // Keeps the heading row on the first page as well; iText repeats header cells on each
            // later page the table reaches.
            rptDetailTable.SetSkipFirstHeader(false);

            rptDetailTable.AddHeaderCell(
                CellLeft(1, 1, $"{Utility.StringHelper.Truncate(Lang.PostedDate, 0, 12)}",
                new SolidBorder(1), FontSize8, 10));

            rptDetailTable.AddHeaderCell(
                CellLeft(1, 1, $"{Utility.StringHelper.Truncate(Lang.PaymentDate, 0, 12)}",
                new SolidBorder(1), FontSize8, 10));

            rptDetailTable.AddHeaderCell(
                CellCenter(1, 1, Lang.Number,
                new SolidBorder(1), FontSize8));

            rptDetailTable.AddHeaderCell(
                CellCenter(1, 1, "Opt",
                new SolidBorder(1), FontSize8));

            rptDetailTable.AddHeaderCell(
                CellRight(1, 1, Lang.BankCheckPayee,
                new SolidBorder(1), FontSize8, 10));

            rptDetailTable.AddHeaderCell(
                CellLeft(1, 1, Lang.Concept,
                new SolidBorder(1), FontSize8, 10));

            rptDetailTable.AddHeaderCell(
                CellRight(1, 1, Lang.Amount,
                new SolidBorder(1), FontSize8, 10));
            foreach (var m in model.BankExtractionRTOs)
            {
                rptDetailTable.AddCell(CellLeft(1, 1, $"{m.PostedDate.ToShortDateString()}", FontSize8, 10));
                rptDetailTable.AddCell(CellRight(1, 1, $"{m.PaymentDate.ToShortDateString()}", FontSize8, 10));
                rptDetailTable.AddCell(CellCenter(1, 1, $"{m.CheckNumber}", FontSize8, 10));
                rptDetailTable.AddCell(CellCenter(1, 1, $"{m.OpType}", FontSize8, 10));
                rptDetailTable.AddCell(CellLeft(1, 1, $"{Utility.StringHelper.Truncate(m.Payee, 0, 20)}", FontSize8, 10));
                rptDetailTable.AddCell(CellLeft(1, 1, $"{Utility.StringHelper.Truncate(m.Concept, 0, 20)}", FontSize8, 10));
                // N2 uses the current culture, so 1234.5 prints as 1,234.50 under en-US.
                rptDetailTable.AddCell(CellRight(1, 1, $"{m.Amount:N2}", FontSize8, 10));
            }

            // An empty list sums to zero, so the report still ends with a 0.00 total.
            var total = model.BankExtractionRTOs.Sum(x => x.Amount);
            // Spanning all seven columns makes the total a single right-aligned row under the last
            // movement.
            rptDetailTable.AddCell(CellRight(1, 7, $"{Lang.Total}: {total:N2}", FontSize8, 10).SetBorderTop(new SolidBorder(1)));

            doc.Add(rptDetailTable);

            // Cerrar el documento
            doc.Close();

            return true;
        }
        catch (Exception e)
        {
            throw new Exception(e.Message);
        }
    }
}
