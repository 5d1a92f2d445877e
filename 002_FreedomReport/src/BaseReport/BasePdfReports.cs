/*
 * Builds iText table cells for PDF reports, holds shared font sizes and document metadata strings,
 * and gets a file service when an instance is created. Each cell helper creates a Cell spanning
 * the given rows and columns and, for text, wraps the text in a Paragraph with zero top and bottom
 * margin and padding. It then sets alignment, font size and border, and most helpers also set a
 * fixed height. Program.ServiceProvider must be built, with IFileService registered, before any
 * instance is constructed.
 */
using Freedom.Report.CoreInterface;
using iText.Kernel.Colors;
using iText.Kernel.Font;
using iText.Layout;
using iText.Layout.Borders;
using iText.Layout.Element;
using iText.Layout.Properties;
using Microsoft.Extensions.DependencyInjection;

namespace Freedom.Report.BaseReport
{
    public class BasePdfReports : BaseMatrix
    {

        /// <summary>
        /// These are static and not readonly, so assigning one anywhere changes it for every later
        /// use in the process.
        /// </summary>
        public static float FontSize7 = 7, FontSize8 = 8, FontSize10 = 10,
                            FontSize12 = 12, FontSize14 = 14, FontSize16 = 16,
                            FontSize18 = 18, FontSize20 = 20;

        public static string AuthorPdf = "Freedom by vendor.example", TitlePdf = "Application Reports";

        public readonly IFileService _fileService;

        public BasePdfReports()
        {
            // GetRequiredService throws InvalidOperationException when no IFileService is
            // registered, so construction fails rather than leaving the field null.
            _fileService = Program.ServiceProvider.GetRequiredService<IFileService>();
        }

        /// <summary>
        /// Nests a whole Table inside one borderless cell with no vertical margin or padding, so
        /// the inner table sits flush in the outer row; the height defaults to 15.
        /// </summary>
        public iText.Layout.Element.Cell CellTable(int rowspam, int colspam, Table content, float cellHeight = 15F)
        {
            return new Cell(rowspam,colspam)
            .Add(content)
            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
            .SetMarginBottom(0)
            .SetMarginTop(0)
            .SetPaddingBottom(0)
            .SetPaddingTop(0)
            .SetHeight(cellHeight);
        }

        /// <summary>
        /// Zeroes vertical spacing on both the paragraph and the cell and removes the border, so
        /// consecutive rows pack tightly at the default height of 10.
        /// </summary>
        public iText.Layout.Element.Cell CellLeft(int rowspam,int colspam,string content,float fontSize = 12,float cellHeight = 10)
        {
            return new Cell(rowspam,colspam)
            .Add(new Paragraph(content)
                 .SetMarginBottom(0)
                 .SetMarginTop(0)
                 .SetPaddingBottom(0)
                 .SetPaddingTop(0))
            .SetTextAlignment(TextAlignment.LEFT)
            .SetFontSize(fontSize)
            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
            .SetMarginBottom(0)
            .SetMarginTop(0)
            .SetPaddingBottom(0)
            .SetPaddingTop(0)
            .SetHeight(cellHeight);
        }

        /// <summary>
        /// Unlike the borderless overload, only the paragraph's vertical spacing is zeroed; the
        /// cell keeps its default margins and padding around the given border.
        /// </summary>
        public iText.Layout.Element.Cell CellLeft(int rowspam, int colspam, string content, iText.Layout.Borders.Border border, float fontSize = 12, float cellHeight = 10)
        {
            return new Cell(rowspam, colspam)
            .Add(new Paragraph(content)
                 .SetMarginBottom(0)
                 .SetMarginTop(0)
                 .SetPaddingBottom(0)
                 .SetPaddingTop(0))
            .SetTextAlignment(TextAlignment.LEFT)
            .SetFontSize(fontSize)
            .SetBorder(border)
            .SetHeight(cellHeight);
        }

        /// <summary>
        /// Centered, borderless text cell with a fixed height that defaults to 10.
        /// </summary>
        public iText.Layout.Element.Cell CellCenter(int rowspam, int colspam, string content,float fontSize = 12, float cellHeight = 10)
        {
            return new Cell(rowspam, colspam)
            .Add(new Paragraph(content)
                .SetMarginBottom(0)
                .SetMarginTop(0)
                .SetPaddingBottom(0)
                .SetPaddingTop(0))
            .SetTextAlignment(TextAlignment.CENTER)
            .SetFontSize(fontSize)
            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
            .SetHeight(cellHeight);
        }

        /// <summary>
        /// No height is set here, so the row grows to fit the content instead of being fixed like
        /// the other text helpers.
        /// </summary>
        public iText.Layout.Element.Cell CellCenter(int rowspam, int colspam, string content, Border border,float fontSize = 12)
        {
            return new Cell(rowspam, colspam)
            .Add(new Paragraph(content)
                 .SetMarginBottom(0)
                 .SetMarginTop(0)
                 .SetPaddingBottom(0)
                 .SetPaddingTop(0))
            .SetTextAlignment(TextAlignment.CENTER)
            .SetFontSize(fontSize)
            .SetBorder(border);
        }

        /// <summary>
        /// This borderless overload also paints the cell light gray; the bordered overload below
        /// has no background colour.
        /// </summary>
        public iText.Layout.Element.Cell CellRight(int rowspam,int colspam,string content,float fontSize = 12,float cellHeight = 10)
        {
            return new Cell(rowspam, colspam)
            .Add(new Paragraph(content)
                 .SetMarginBottom(0)
                 .SetMarginTop(0)
                 .SetPaddingBottom(0)
                 .SetPaddingTop(0))
            .SetTextAlignment(TextAlignment.RIGHT)
            .SetFontSize(fontSize)
            .SetBackgroundColor(ColorConstants.LIGHT_GRAY)
            .SetBorder(iText.Layout.Borders.Border.NO_BORDER)
            .SetHeight(cellHeight);
        }

        /// <summary>
        /// Right-aligned cell with the given border; like the left bordered variant, the cell keeps
        /// its own margins and padding.
        /// </summary>
        public iText.Layout.Element.Cell CellRight(int rowspam, int colspam, string content, iText.Layout.Borders.Border border,float fontSize = 12, float cellHeight = 10)
        {
            return new Cell(rowspam, colspam)
            .Add(new Paragraph(content)
                 .SetMarginBottom(0)
                 .SetMarginTop(0)
                 .SetPaddingBottom(0)
                 .SetPaddingTop(0))
            .SetTextAlignment(TextAlignment.RIGHT)
            .SetFontSize(fontSize)
            .SetBorder(border)
            .SetHeight(cellHeight);
        }
    }
}
