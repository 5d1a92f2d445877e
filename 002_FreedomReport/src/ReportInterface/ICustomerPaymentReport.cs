/*
 * Customer payment receipt contract: send one receipt model to a named printer through either of
 * two printing methods.
 */
using Freedom.Utility.Models.EntityRPT;

namespace Freedom.Report.ReportInterface
{
    public interface ICustomerPaymentReport
    {
        void PrintPaymentReceiptMatrix(string printerName,CustomerPaymentRpt rpt);
        void PrintPaymentReceiptDualLaserJet(string printerName, CustomerPaymentRpt rpt);
    }
}
