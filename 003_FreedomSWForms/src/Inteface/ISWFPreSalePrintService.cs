/*
 * Declares a service that builds a PrintDocument from a printer name, pre-sale report rows, shop
 * rules and sale settings.
 */
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Drawing.Printing;

namespace Freedom.SWForms.Inteface
{
    public interface ISWFPreSalePrintService
    {

        PrintDocument InternalControlDual(string printerName, List<PreSaleRPT> rpt, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO);
    }
}
