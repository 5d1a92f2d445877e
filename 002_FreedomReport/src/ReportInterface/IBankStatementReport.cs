/*
 * Bank statement report contract: render a model to PDF, returning success and the file path.
 */
using Freedom.Utility.Models.EntityRPT;

namespace Freedom.Report.ReportInterface
{
    public interface IBankStatementReport
    {
        bool PrintToPdfBankStatementReport(out string filePath, BankStatementRPT model);
    }
}
