/*
 * Bank extraction report contract: print a model, returning success and the file path.
 */
using Freedom.Utility.Models.EntityRPT;

namespace Freedom.Report.ReportInterface
{
    public interface IBankExtractionReport
    {
        bool PrintBankExtractionReport(out string filePath, BankExtractionRPT model);
    }
}
