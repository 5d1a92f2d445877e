/*
 * SaleCashFinishBind: holds BoxName, CashAmount, CashChange, CompanyName, CustomerName, MoneyName,
 * MoneySymbol, Remark and more as a bindable object for the screens. CashChange is the amount handed
 * over less the total, worked out when either changes.
 */
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Holds the figures and texts for finishing a cash sale: box, company, shop, customer, money, user
/// and the gross, discount, taxed and net totals. CashAmount and TotalNet each refresh CashChange
/// when SetProperty reports a change, so the change shown follows whichever of the two was set
/// last. GetSaleFinish copies a SaleCashFinish model in field by field. CashChange is kept as
/// formatted text, not as a number.
/// </summary>
[System.Serializable]
public class SaleCashFinishBind : BindableBase
{
    string _boxName;
    public string BoxName
    {
        get
        {
            return _boxName;
        }
        set
        {
            SetProperty(ref _boxName, value, "BoxName");
        }
    }

    decimal _cashAmount;
    public decimal CashAmount
    {
        get
        {
            return _cashAmount;
        }
        set
        {
            // Change is the cash handed over minus TotalNet, formatted with two decimals in the
            // current culture: with CashAmount 100 and TotalNet 72.5 it becomes 27.50, and with
            // CashAmount 50 and TotalNet 80 it is a negative figure, since nothing here clamps it
            // at zero.
            if (SetProperty(ref _cashAmount, value, "CashAmount")) CashChange = (CashAmount - TotalNet).ToString("N2");
        }
    }

    /// <summary>
    /// Text, so it carries the culture's separators and cannot be summed back without parsing; its
    /// public setter also accepts any string a caller puts in.
    /// </summary>
    string _cashChange;
    public string CashChange
    {
        get
        {
            return _cashChange;
        }
        set
        {
            SetProperty(ref _cashChange, value, "CashChange");
        }
    }

    string _companyName;
    public string CompanyName
    {
        get
        {
            return _companyName;
        }
        set
        {
            SetProperty(ref _companyName, value, "CompanyName");
        }
    }

    string _customerName;
    public string CustomerName
    {
        get
        {
            return _customerName;
        }
        set
        {
            SetProperty(ref _customerName, value, "CustomerName");
        }
    }

    string _moneyName;
    public string MoneyName
    {
        get
        {
            return _moneyName;
        }
        set
        {
            SetProperty(ref _moneyName, value, "MoneyName");
        }
    }

    string _moneySymbol;
    public string MoneySymbol
    {
        get
        {
            return _moneySymbol;
        }
        set
        {
            SetProperty(ref _moneySymbol, value, "MoneySymbol");
        }
    }

    string _remark;
    public string Remark
    {
        get
        {
            return _remark;
        }
        set
        {
            SetProperty(ref _remark, value, "Remark");
        }
    }

    string _shopAddress;
    public string ShopAddress
    {
        get
        {
            return _shopAddress;
        }
        set
        {
            SetProperty(ref _shopAddress, value, "ShopAddress");
        }
    }

    string _shopName;
    public string ShopName
    {
        get
        {
            return _shopName;
        }
        set
        {
            SetProperty(ref _shopName, value, "ShopName");
        }
    }

    string _shopPhone;
    public string ShopPhone
    {
        get
        {
            return _shopPhone;
        }
        set
        {
            SetProperty(ref _shopPhone, value, "ShopPhone");
        }
    }

    /// <summary>
    /// TotalDiscount, TotalGross and TotalTaxed are stored as given; unlike TotalNet they do not
    /// touch CashChange.
    /// </summary>
    decimal _totalDiscount;
    public decimal TotalDiscount
    {
        get
        {
            return _totalDiscount;
        }
        set
        {
            SetProperty(ref _totalDiscount, value, "TotalDiscount");
        }
    }

    decimal _totalGross;
    public decimal TotalGross
    {
        get
        {
            return _totalGross;
        }
        set
        {
            SetProperty(ref _totalGross, value, "TotalGross");
        }
    }

    decimal _totalNet;
    public decimal TotalNet
    {
        get
        {
            return _totalNet;
        }
        set
        {
            // Same formula as the CashAmount setter, so the change is recomputed when the total
            // moves after the cash was entered: with cash 100, a total moving from 72.5 to 80
            // turns 27.50 into 20.00.
            if (SetProperty(ref _totalNet, value, "TotalNet")) CashChange = (CashAmount - TotalNet).ToString("N2");
        }
    }

    decimal _totalTaxed;
    public decimal TotalTaxed
    {
        get
        {
            return _totalTaxed;
        }
        set
        {
            SetProperty(ref _totalTaxed, value, "TotalTaxed");
        }
    }

    string _userName;
    public string UserName
    {
        get
        {
            return _userName;
        }
        set
        {
            SetProperty(ref _userName, value, "UserName");
        }
    }

    /// <summary>Copies the incoming cash-finish model into this bind object.</summary>
    public void GetSaleFinish(SaleCashFinish model)
    {
        // Throws NullReferenceException if model is null. CashAmount is assigned before
        // CashChange, so the model's CashChange overwrites the value the CashAmount setter just
        // worked out.
        BoxName = model.BoxName; CashAmount = model.CashAmount; CashChange = model.CashChange;
        CompanyName = model.CompanyName; CustomerName = model.CustomerName; MoneyName = model.MoneyName;
        MoneySymbol = model.MoneySymbol; Remark = model.Remark; ShopAddress = model.ShopAddress;
        ShopName = model.ShopName; ShopPhone = model.ShopPhone; TotalDiscount = model.TotalDiscount;
        // TotalNet is assigned after CashChange, so if SetProperty reports a change for TotalNet,
        // CashChange is recomputed from CashAmount and TotalNet and the model's text is replaced.
        TotalGross = model.TotalGross; TotalNet = model.TotalNet; TotalTaxed = model.TotalTaxed;
        UserName = model.UserName;
    }
}
