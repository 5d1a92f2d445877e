/*
 * Sale printing contract. Four methods take a printer name with a list of sale models, and an
 * invoice overload takes a single model. The internal control PDF method takes no printer and
 * returns a string.
 */
using Freedom.Utility.Models.EntityRPT;

namespace Freedom.Report.ReportInterface
{
    public interface ISaleReport
    {
        void PrintSaleTicketThermal48Col(string printerName, List<SaleRPT> rpt);
        void PrintSaleTicketMatrix40Col(string printerName, List<SaleRPT> rpt);
        void PrintSaleMatrixInvoice(string printerName, List<SaleRPT> rpt);
        void PrintSaleMatrixInternalControl(string printerName,List<SaleRPT> rpt);
        void PrintSaleMatrixInvoice(string printerName, SaleRPT rpt);
        string GeneratePrintSaleInternalControlPDF(SaleRPT SaleRPT);
    }
}
