/*
 * PreSaleBind: holds OperationTypeId, PresaleDate, CustomerName, CustomerRuc, CustomerAddress,
 * CustomerPhone, CustomerAccount, OperationTypeName and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Carries a pre-sale header: operation type, date, customer details, currency name, three totals,
/// shop, box, user and authorization names, plus IsSelected and Id. Names are held as plain
/// strings, and several of them have no id beside them.
/// </summary>
[System.Serializable]
public class PreSaleBind : BindableBase
{
    /// <summary>
    /// OperationTypeId and OperationTypeName are separate fields; setting one does not change the
    /// other, so code that switches the type must set both.
    /// </summary>
    int _operationTypeId;
    public int OperationTypeId
    {
        get
        {
            return _operationTypeId;
        }
        set
        {
            SetProperty(ref _operationTypeId, value, "OperationTypeId");
        }
    }

    /// <summary>
    /// PresaleDate reads as DateTime.MinValue until assigned.
    /// </summary>
    DateTime _presaleDate;
    public DateTime PresaleDate
    {
        get
        {
            return _presaleDate;
        }
        set
        {
            SetProperty(ref _presaleDate, value, "PresaleDate");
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

    /// <summary>
    /// CustomerRuc is a string, so leading zeros or separators in the value are kept exactly as
    /// given.
    /// </summary>
    string _customerRuc;
    public string CustomerRuc
    {
        get
        {
            return _customerRuc;
        }
        set
        {
            SetProperty(ref _customerRuc, value, "CustomerRuc");
        }
    }

    string _customerAddress;
    public string CustomerAddress
    {
        get
        {
            return _customerAddress;
        }
        set
        {
            SetProperty(ref _customerAddress, value, "CustomerAddress");
        }
    }

    string _customerPhone;
    public string CustomerPhone
    {
        get
        {
            return _customerPhone;
        }
        set
        {
            SetProperty(ref _customerPhone, value, "CustomerPhone");
        }
    }

    string _customerAccount;
    public string CustomerAccount
    {
        get
        {
            return _customerAccount;
        }
        set
        {
            SetProperty(ref _customerAccount, value, "CustomerAccount");
        }
    }

    string _operationTypeName;
    public string OperationTypeName
    {
        get
        {
            return _operationTypeName;
        }
        set
        {
            SetProperty(ref _operationTypeName, value, "OperationTypeName");
        }
    }

    /// <summary>
    /// MoneyName holds only a display name; this object has no money id.
    /// </summary>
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

    /// <summary>
    /// TotalGross, TotalDiscount and TotalNet are stored independently, and no setter here works
    /// one out from the others. If gross is 100 and discount is 15, TotalNet reads 85 only once a
    /// caller assigns 85.
    /// </summary>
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

    decimal _totalNet;
    public decimal TotalNet
    {
        get
        {
            return _totalNet;
        }
        set
        {
            SetProperty(ref _totalNet, value, "TotalNet");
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

    /// <summary>
    /// ShopName, BoxName and UserName are strings with no matching ids on this object.
    /// </summary>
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

    /// <summary>
    /// AuthorizedStaff and AuthorizingOfficer are two separate strings; nothing here requires
    /// either one to be filled or the two to differ.
    /// </summary>
    string _authorizedStaff;
    public string AuthorizedStaff
    {
        get
        {
            return _authorizedStaff;
        }
        set
        {
            SetProperty(ref _authorizedStaff, value, "AuthorizedStaff");
        }
    }

    string _authorizingOfficer;
    public string AuthorizingOfficer
    {
        get
        {
            return _authorizingOfficer;
        }
        set
        {
            SetProperty(ref _authorizingOfficer, value, "AuthorizingOfficer");
        }
    }

    /// <summary>
    /// IsSelected starts false and is not tied to Id.
    /// </summary>
    bool _isSelected;
    public bool IsSelected
    {
        get
        {
            return _isSelected;
        }
        set
        {
            SetProperty(ref _isSelected, value, "IsSelected");
        }
    }

    /// <summary>
    /// Id comes last in the class but is an ordinary int property that defaults to 0.
    /// </summary>
    int _id;
    public int Id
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
}
