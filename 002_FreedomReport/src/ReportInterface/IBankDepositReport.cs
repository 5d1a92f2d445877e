/*
 * Bank deposit report contract: print a model and get back a file path, or return report bytes.
 */
using Freedom.Utility.Models.EntityRPT;

namespace Freedom.Report.ReportInterface
{
    public interface IBankDepositReport
    {
        bool PrintBankDepositReport(out string filePath, BankDepositRPT model);
        byte[] CreateReport();
    }
}
