/*
 * Price tag printing contract over lists of bindable tags. The PDF methods return document bytes
 * for product or shelf tags at fixed sizes. The ZPL and TSPL methods return nothing and take a
 * printer name instead, and the TSPL one also takes a flag about the sale price.
 */
using Freedom.Frontend.Models.Bindable;

namespace Freedom.Report.ReportInterface
{
    public interface IPriceTagPrintService
    {
        byte[] PrintTagProductPdf45x15(List<PriceTagBind> priceTags);
        byte[] PrintTagProductPdf950x350(List<PriceTagBind> priceTags);
        byte[] PrintTagProductPdf1450x350(List<PriceTagBind> priceTags);
        byte[] PrintTagShelvesPdf950x350(List<PriceTagBind> priceTags);
        byte[] PrintTagShelvesPdf1450x350(List<PriceTagBind> priceTags);
        void PrintTagProductZPL55x25(List<PriceTagBind> priceTags, string printerName);
        void PrintTagProductTSPL_55x28(List<PriceTagBind> priceTags, string printerName, bool printSalePrice);
    }
}
