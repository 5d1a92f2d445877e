/*
 * ExpressionSale: turns the cash-finish screen's bind object back into the SaleCashFinish model the
 * sale screens receive.
 */
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Frontend.Models.Bindable;

namespace Freedom.Core.Selector;

public static class ExpressionSale
{
    public static Func<SaleCashFinishBind, SaleCashFinish> ToSaleCashFinish = b => new SaleCashFinish
    {
        BoxName = b.BoxName, CashAmount = b.CashAmount, CashChange = b.CashChange, CompanyName = b.CompanyName,
        CustomerName = b.CustomerName, MoneyName = b.MoneyName, MoneySymbol = b.MoneySymbol, Remark = b.Remark,
        ShopAddress = b.ShopAddress, ShopName = b.ShopName, ShopPhone = b.ShopPhone, TotalDiscount = b.TotalDiscount,
        TotalGross = b.TotalGross, TotalNet = b.TotalNet, TotalTaxed = b.TotalTaxed, UserName = b.UserName
    };
}
