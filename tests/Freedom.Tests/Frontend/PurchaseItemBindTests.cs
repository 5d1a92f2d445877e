using Freedom.Frontend.Models.Bindable;
using Xunit;

namespace Freedom.Tests.Frontend;

/// <summary>PurchaseItemBind: the line total at cost price and the VAT it includes, per tax rate.</summary>
public sealed class PurchaseItemBindTests
{
    [Theory]
    [InlineData(3, 1000, 0, 3000, 0)]
    [InlineData(2, 10500, 5, 21000, 1000)]
    [InlineData(4, 5500, 10, 22000, 2000)]
    [InlineData(1.5, 2200, 10, 3300, 300)]
    public void WorksOutTheLineAmounts(decimal quantity, decimal costPrice, decimal taxRate, decimal subTotal, decimal taxIvaValue)
    {
        var item = new PurchaseItemBind { TaxRate = taxRate, CostPrice = costPrice, Quantity = quantity };

        Assert.Equal(subTotal, item.SubTotal);
        Assert.Equal(taxIvaValue, item.TaxIvaValue);
    }
}
