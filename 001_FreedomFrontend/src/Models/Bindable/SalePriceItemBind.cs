/*
 * SalePriceItemBind: one row of the sale price screen: the code entered, the product found for it
 * (name, cost, current sale price) and the new sale price typed in the grid.
 */
using Freedom.Utility.Bindable;
using Freedom.Utility.Models.EntityRPT;

namespace Freedom.Frontend.Models.Bindable;

public class SalePriceItemBind : BindableBase
{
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

    decimal _newSalePrice;
    public decimal NewSalePrice
    {
        get
        {
            return _newSalePrice;
        }
        set
        {
            SetProperty(ref _newSalePrice, value, "NewSalePrice");
        }
    }

    /// <summary>
    /// The product as the backend gave it; null until a code is found. Saving sends it back with the
    /// new sale price.
    /// </summary>
    public ProductRPT Product { get; set; }
}
