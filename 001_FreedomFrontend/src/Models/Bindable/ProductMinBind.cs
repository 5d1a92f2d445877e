/*
 * ProductMinBind: holds Code, Id, Quantity, MoneyId, StockQuantity, Name, MaxDiscount, CostPrice and
 * more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Holds a compact product record for the screens, each value in a private field written through
/// SetProperty with its property name as a string literal. The getters return the stored field, and
/// no setter here derives one value from another, so each figure stays exactly as assigned.
/// </summary>
[System.Serializable]
public class ProductMinBind : BindableBase
{
    /// <summary>
    /// Null until assigned, as are the other string fields in this class.
    /// </summary>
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

    int _id;
    public int Id
    {
        get
        {
            return _id;
        }
        set
        {
            // The literal passed to SetProperty matches the property name; renaming a property
            // means changing this string too, since it is not taken from the member itself.
            SetProperty(ref _id, value, "Id");
        }
    }

    /// <summary>
    /// Quantity and StockQuantity are separate values; setting one leaves the other unchanged.
    /// </summary>
    decimal _quantity;
    public decimal Quantity
    {
        get
        {
            return _quantity;
        }
        set
        {
            SetProperty(ref _quantity, value, "Quantity");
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

    decimal _stockQuantity;
    public decimal StockQuantity
    {
        get
        {
            return _stockQuantity;
        }
        set
        {
            SetProperty(ref _stockQuantity, value, "StockQuantity");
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
    /// Stored as given; no setter here checks a price or discount against it.
    /// </summary>
    decimal _maxDiscount;
    public decimal MaxDiscount
    {
        get
        {
            return _maxDiscount;
        }
        set
        {
            SetProperty(ref _maxDiscount, value, "MaxDiscount");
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
            SetProperty(ref _costPrice, value, "CostPrice");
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
            SetProperty(ref _salePrice, value, "SalePrice");
        }
    }

    /// <summary>
    /// Unlike the sale and purchase line binds, changing TaxRate here triggers no amount
    /// calculation.
    /// </summary>
    decimal _taxRate;
    public decimal TaxRate
    {
        get
        {
            return _taxRate;
        }
        set
        {
            SetProperty(ref _taxRate, value, "TaxRate");
        }
    }

    /// <summary>
    /// Kept as plain text; the setter does not check that it is a URL.
    /// </summary>
    string _urlPrimaryImage;
    public string UrlPrimaryImage
    {
        get
        {
            return _urlPrimaryImage;
        }
        set
        {
            SetProperty(ref _urlPrimaryImage, value, "UrlPrimaryImage");
        }
    }
}
