/*
 * CustomerAccountBind: holds MoneyId, CustomerFullName, Ruc, Name, CreditLimit, CustomerId, Id,
 * TenantId, CustomerPhone, CustomerAddress and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Marked serializable, so formatter-based serialization stores every private backing field below
/// as it is.
/// </summary>
[System.Serializable]
public class CustomerAccountBind : BindableBase
{
    /// <summary>
    /// MoneyId and MoneyName are separate fields, and setting one never changes the other. A caller
    /// that changes the currency must set both.
    /// </summary>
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

    /// <summary>
    /// CustomerFullName is stored apart from CustomerId, so changing the id does not refresh this
    /// name.
    /// </summary>
    string _customerFullName;
    public string CustomerFullName
    {
        get
        {
            return _customerFullName;
        }
        set
        {
            SetProperty(ref _customerFullName, value, "CustomerFullName");
        }
    }

    /// <summary>
    /// Ruc is kept as text with no format check, and it is null until set.
    /// </summary>
    string _ruc;
    public string Ruc
    {
        get
        {
            return _ruc;
        }
        set
        {
            SetProperty(ref _ruc, value, "Ruc");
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
    /// Decimal, so a limit such as 1500.75 is held exactly. The setter does no range check, so
    /// negative or zero limits are accepted.
    /// </summary>
    decimal _creditLimit;
    public decimal CreditLimit
    {
        get
        {
            return _creditLimit;
        }
        set
        {
            SetProperty(ref _creditLimit, value, "CreditLimit");
        }
    }

    int _customerId;
    public int CustomerId
    {
        get
        {
            return _customerId;
        }
        set
        {
            SetProperty(ref _customerId, value, "CustomerId");
        }
    }

    /// <summary>
    /// Id, CustomerId and TenantId all read 0 until assigned. Nothing here ties them to each other.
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

    int _tenantId;
    public int TenantId
    {
        get
        {
            return _tenantId;
        }
        set
        {
            SetProperty(ref _tenantId, value, "TenantId");
        }
    }

    /// <summary>
    /// AccountNum is a string, so leading zeros and letters are kept exactly as given.
    /// </summary>
    string _accountNum;
    public string AccountNum
    {
        get
        {
            return _accountNum;
        }
        set
        {
            SetProperty(ref _accountNum, value, "AccountNum");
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

    /// <summary>
    /// ShopId and ShopName are independent, so the name is not looked up from the id. Both must be
    /// set to stay matched.
    /// </summary>
    int _shopId;
    public int ShopId
    {
        get
        {
            return _shopId;
        }
        set
        {
            SetProperty(ref _shopId, value, "ShopId");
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
    /// The same holds for EmployeeId and EmployeeName: setting the id leaves the name as it was.
    /// </summary>
    int _employeeId;
    public int EmployeeId
    {
        get
        {
            return _employeeId;
        }
        set
        {
            SetProperty(ref _employeeId, value, "EmployeeId");
        }
    }

    string _employeeName;
    public string EmployeeName
    {
        get
        {
            return _employeeName;
        }
        set
        {
            SetProperty(ref _employeeName, value, "EmployeeName");
        }
    }

    /// <summary>
    /// Phone, city and address are free text. Each stays null until set and is stored without
    /// checks.
    /// </summary>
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

    string _customerCity;
    public string CustomerCity
    {
        get
        {
            return _customerCity;
        }
        set
        {
            SetProperty(ref _customerCity, value, "CustomerCity");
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
            // Each setter names its property in a string literal for SetProperty. That literal
            // must track any rename of the property.
            SetProperty(ref _customerAddress, value, "CustomerAddress");
        }
    }
}
