/*
 * PurchaseItemBind: one line of the purchase grid as a bindable object for the screens: RowId,
 * IsPopulate, ProductId, Code, Name, Quantity, CostPrice and TaxRate; it works out its own SubTotal
 * and TaxIvaValue when Quantity, CostPrice or TaxRate change.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

[System.Serializable]
public class PurchaseItemBind : BindableBase
{
    Guid _rowId;
    public Guid RowId
    {
        get
        {
            return _rowId;
        }
        set
        {
            SetProperty(ref _rowId, value, "RowId");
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

    decimal _quantity;
    public decimal Quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            if (SetProperty(ref _quantity, value, "Quantity")) CalculateAmounts();
        }
    }

    decimal _costPrice;
    public decimal CostPrice
    {
        get
        {
            return _costPrice;
        }
        set
        {
            if (SetProperty(ref _costPrice, value, "CostPrice")) CalculateAmounts();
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
            if (SetProperty(ref _taxRate, value, "TaxRate")) CalculateAmounts();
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
    /// Works out the line's amounts: SubTotal the line total at cost price, and TaxIvaValue the VAT
    /// that the line total includes (rate 10: SubTotal / 11, rate 5: SubTotal / 21, exempt: 0).
    /// </summary>
    private void CalculateAmounts()
    {
        SubTotal = CostPrice * Quantity;
        TaxIvaValue = SubTotal * TaxRate / (100 + TaxRate);
    }
}
