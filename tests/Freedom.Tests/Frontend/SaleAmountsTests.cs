using Freedom.Frontend.Models.Bindable;
using Xunit;

namespace Freedom.Tests.Frontend;

/// <summary>The sale's amounts: a line's discount, total and VAT as the grid's edits set them, and the cash change.</summary>
public sealed class SaleAmountsTests
{
    [Theory]
    // price, quantity, discount %, VAT rate -> discount per unit, line total, VAT in the line total
    [InlineData(11000, 2, 0, 10, 0, 22000, 2000)]
    [InlineData(11000, 3, 10, 10, 1100, 29700, 2700)]
    [InlineData(21000, 1, 0, 5, 0, 21000, 1000)]
    [InlineData(5000, 4, 0, 0, 0, 20000, 0)]
    public void LineWorksOutItsAmounts(decimal price, decimal quantity, decimal discountPercent, decimal rate,
        decimal discount, decimal subTotal, decimal tax)
    {
        var line = new SaleItemBind { SalePrice = price, TaxRate = rate, DiscountPercent = discountPercent };
        line.Quantity = quantity;

        Assert.Equal(discount, line.Discount);
        Assert.Equal(subTotal, line.SubTotal);
        Assert.Equal(tax, line.TaxIvaValue);
    }

    [Fact]
    public void AmountsAreReadyWhenTheEditIsRaised()
    {
        // The sale screens sum the lines when Quantity, SalePrice or DiscountPercent is raised.
        var line = new SaleItemBind { SalePrice = 11000, TaxRate = 10, Quantity = 1 };
        decimal seen = 0;
        line.PropertyChanged += (_, e) => { if (e.PropertyName == nameof(SaleItemBind.Quantity)) seen = line.SubTotal; };

        line.Quantity = 2;

        Assert.Equal(22000, seen);
    }

    [Fact]
    public void CashChangeIsTheAmountHandedOverLessTheTotal()
    {
        var finish = new SaleCashFinishBind { TotalNet = 27500 };
        finish.CashAmount = 30000;

        Assert.Equal(2500m.ToString("N2"), finish.CashChange);
    }
}
