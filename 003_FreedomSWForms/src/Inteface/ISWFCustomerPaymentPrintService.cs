/*
 * Declares a service that turns customer payment rows, shop rules and sale settings into a
 * PrintDocument for a receipt.
 */
using Freedom.Utility.Models.EntityRPT;
using Freedom.Utility.Models.EntityRTO;
using System.Drawing.Printing;

namespace Freedom.SWForms.Inteface
{
    public interface ISWFCustomerPaymentPrintService
    {
        PrintDocument PrintReceiptDual(List<CustomerPaymentRpt> customerPaymentCollection, ShopRuleRTO shopRule, SaleSettingRTO saleSettingRTO);
    }
}
