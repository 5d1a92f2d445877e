/*
 * Declares two sale-printing methods. Each builds a PrintDocument from a printer name, report
 * rows, shop rules and sale settings. The loan variant accepts rows as any enumerable.
 */
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Drawing.Printing;

namespace Freedom.SWForms.Inteface
{
    public interface ISWFSalePrintService
    {
        PrintDocument InternalControlDual(string printerName, List<SaleRPT> rpt, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO);
        PrintDocument SaleLoanInfoDual(string printerName, IEnumerable<SaleLoanRPT> rpt, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO);
    }
}
