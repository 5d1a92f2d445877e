/*
 * Customer debt report contract: write a PDF to the given path from a list of debts and company
 * data.
 */
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Report.ReportInterface
{
    public interface ICustomerDebtReport
    {
        void GenerateDebtReportPdf(string path, List<CustomerDebtRPT> CustomerDebts,CompanyRTO companyRTO);

    }
}
