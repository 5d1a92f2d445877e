/*
 * SaleItemBind: holds OriginalSalePrice, Quantity, SalePrice, ProductId, DiscountPercent, IsPopulate,
 * MaximumDiscount, UserId and more as a bindable object for the screens; it works out its own
 * Discount, SubTotal and TaxIvaValue when Quantity, SalePrice, DiscountPercent or TaxRate change.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Holds one line of a sale for the screens: product, prices, quantity, discount, tax and the user
/// who set it. Quantity, SalePrice, DiscountPercent and TaxRate call CalculateAmounts with the
/// incoming value and the other three current ones, then store the new value, so Discount, SubTotal
/// and TaxIvaValue are updated first. The recalculation runs on every assignment to these four,
/// even when the value does not change. OriginalSalePrice keeps a separate price that
/// SetOriginalSalePrice writes.
/// </summary>
[System.Serializable]
public class SaleItemBind : BindableBase
{
    /// <summary>
    /// Not touched by the SalePrice setter, so it keeps its value while the sale price is edited.
    /// </summary>
    decimal _originalSalePrice;
    public decimal OriginalSalePrice
    {
        get
        {
            return _originalSalePrice;
        }
        set
        {
            SetProperty(ref _originalSalePrice, value, "OriginalSalePrice");
        }
    }

    decimal _quantity;
    public decimal Quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            // The new value is passed in rather than read from the property, because _quantity
            // still holds the old one at this point.
            CalculateAmounts(value, SalePrice, DiscountPercent, TaxRate);
            SetProperty(ref _quantity, value, "Quantity");
        }
    }

    decimal _salePrice;
    public decimal SalePrice
    {
        get
        {
            return _salePrice;
        }
        set
        {
            CalculateAmounts(Quantity, value, DiscountPercent, TaxRate);
            SetProperty(ref _salePrice, value, "SalePrice");
        }
    }

    int _productId;
    public int ProductId
    {
        get
        {
            return _productId;
        }
        set
        {
            SetProperty(ref _productId, value, "ProductId");
        }
    }

    decimal _discountPercent;
    public decimal DiscountPercent
    {
        get
        {
            return _discountPercent;
        }
        set
        {
            CalculateAmounts(Quantity, SalePrice, value, TaxRate);
            SetProperty(ref _discountPercent, value, "DiscountPercent");
        }
    }

    bool _isPopulate;
    public bool IsPopulate
    {
        get
        {
            return _isPopulate;
        }
        set
        {
            SetProperty(ref _isPopulate, value, "IsPopulate");
        }
    }

    /// <summary>
    /// Stored only; DiscountPercent is not checked against it here, and CanSellBelowPrice is not
    /// checked against the price.
    /// </summary>
    decimal _maximumDiscount;
    public decimal MaximumDiscount
    {
        get
        {
            return _maximumDiscount;
        }
        set
        {
            SetProperty(ref _maximumDiscount, value, "MaximumDiscount");
        }
    }

    /// <summary>
    /// Guid.Empty until assigned.
    /// </summary>
    Guid _userId;
    public Guid UserId
    {
        get
        {
            return _userId;
        }
        set
        {
            SetProperty(ref _userId, value, "UserId");
        }
    }

    /// <summary>
    /// A Guid, unlike the int ProductId; Guid.Empty until assigned.
    /// </summary>
    Guid _id;
    public Guid Id
    {
        get
        {
            return _id;
        }
        set
        {
            SetProperty(ref _id, value, "Id");
        }
    }

    string _code;
    public string Code
    {
        get
        {
            return _code;
        }
        set
        {
            SetProperty(ref _code, value, "Code");
        }
    }

    string _name;
    public string Name
    {
        get
        {
            return _name;
        }
        set
        {
            SetProperty(ref _name, value, "Name");
        }
    }

    /// <summary>
    /// Stored but not used by CalculateAmounts; the line amounts depend on the sale price only.
    /// </summary>
    decimal _costPrice;
    public decimal CostPrice
    {
        get
        {
            return _costPrice;
        }
        set
        {
            SetProperty(ref _costPrice, value, "CostPrice");
        }
    }

    int _moneyId;
    public int MoneyId
    {
        get
        {
            return _moneyId;
        }
        set
        {
            SetProperty(ref _moneyId, value, "MoneyId");
        }
    }

    decimal _taxRate;
    public decimal TaxRate
    {
        get
        {
            return _taxRate;
        }
        set
        {
            CalculateAmounts(Quantity, SalePrice, DiscountPercent, value);
            SetProperty(ref _taxRate, value, "TaxRate");
        }
    }

    decimal _subTotal;
    public decimal SubTotal
    {
        get
        {
            return _subTotal;
        }
        set
        {
            SetProperty(ref _subTotal, value, "SubTotal");
        }
    }

    bool _canSellBelowPrice;
    public bool CanSellBelowPrice
    {
        get
        {
            return _canSellBelowPrice;
        }
        set
        {
            SetProperty(ref _canSellBelowPrice, value, "CanSellBelowPrice");
        }
    }

    /// <summary>
    /// A per-unit amount, not the line total: it is not multiplied by the quantity.
    /// </summary>
    decimal _discount;
    public decimal Discount
    {
        get
        {
            return _discount;
        }
        set
        {
            SetProperty(ref _discount, value, "Discount");
        }
    }

    decimal _taxIvaValue;
    public decimal TaxIvaValue
    {
        get
        {
            return _taxIvaValue;
        }
        set
        {
            SetProperty(ref _taxIvaValue, value, "TaxIvaValue");
        }
    }

    /// <summary>
    /// Works out the line's amounts from the new values before the edited property is raised, so the
    /// screens that sum the lines on that change read them: Discount per unit, SubTotal the line total
    /// after discount, and TaxIvaValue the VAT that the line total includes (rate 10: SubTotal / 11,
    /// rate 5: SubTotal / 21).
    /// </summary>
    private void CalculateAmounts(decimal quantity, decimal salePrice, decimal discountPercent, decimal taxRate)
    {
        // Sale price 200 with discount 15 gives Discount 30; quantity 3 then gives SubTotal (200 -
        // 30) * 3 = 510, and a tax rate of 10 gives TaxIvaValue 510 * 10 / 110, about 46.36. A tax
        // rate of 0 leaves TaxIvaValue at 0, while a rate of -100 makes the divisor zero and
        // throws DivideByZeroException.
        Discount = salePrice * discountPercent / 100;
        SubTotal = (salePrice - Discount) * quantity;
        TaxIvaValue = SubTotal * taxRate / (100 + taxRate);
    }

    /// <summary>
    /// Writes OriginalSalePrice only; SalePrice and the line amounts stay as they were.
    /// </summary>
    public void SetOriginalSalePrice(decimal salePrice)
    {
        OriginalSalePrice = salePrice;
    }
}
