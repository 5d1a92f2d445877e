/*
 * Declares a debt-report printing service that shares a PrintDocument and a page count across four
 * report generators. Three generators take a ReportParam of CustomerDebt. The summary generator
 * takes the printer name, the summary rows and the company data as separate arguments.
 */
using Freedom.SWForms.ReportHelper;
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Drawing.Printing;

namespace Freedom.SWForms.Inteface
{
    public interface ISWFCustomerDebtPrintService
    {
        PrintDocument PrintDocument { get; set; }

        int TotalPages { get; set; }
        void GenerateCustomerDebts(ReportParam<CustomerDebt> reportParam);
        void GenerateCustomerPreSaleDebts(ReportParam<CustomerDebt> reportParam);
        void GenerateCustomerSaleWithPreSale(ReportParam<CustomerDebt> reportParam);
        void GenerateCustomerDebtsSummary(string printerName, List<Freedom.Utility.Models.EntityRTO.CustomerDebtSummary> rpt, CompanyRTO companyRTO);
    }
}
