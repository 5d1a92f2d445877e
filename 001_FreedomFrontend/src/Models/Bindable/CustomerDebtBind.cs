/*
 * CustomerDebtBind: holds PaymentDate, Concept, MoneyId, Exchange, TotalAmountImput, TotalBalance,
 * TotalInterest, LastReceiptGenerate and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Marked serializable, so formatter-based serialization stores all the private fields below
/// directly, including the two Guid fields.
/// </summary>
[System.Serializable]
public class CustomerDebtBind : BindableBase
{
    /// <summary>
    /// PaymentDate is a string, not a DateTime, so nothing here parses or checks it. Whatever text
    /// the caller sets is stored as it is.
    /// </summary>
    string _paymentDate;
    public string PaymentDate
    {
        get
        {
            return _paymentDate;
        }
        set
        {
            SetProperty(ref _paymentDate, value, "PaymentDate");
        }
    }

    string _concept;
    public string Concept
    {
        get
        {
            return _concept;
        }
        set
        {
            SetProperty(ref _concept, value, "Concept");
        }
    }

    /// <summary>
    /// MoneyId, MoneyName and Exchange are three separate fields, and setting one never updates the
    /// others.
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
    /// There is no check for a zero or negative rate. The setter stores any decimal it is given.
    /// </summary>
    decimal _exchange;
    public decimal Exchange
    {
        get
        {
            return _exchange;
        }
        set
        {
            SetProperty(ref _exchange, value, "Exchange");
        }
    }

    /// <summary>
    /// TotalAmountImput, TotalBalance and TotalInterest are each stored as set, and none is derived
    /// from the others here. Setting TotalAmountImput to 100 leaves TotalBalance unchanged until it
    /// is assigned too.
    /// </summary>
    decimal _totalAmountImput;
    public decimal TotalAmountImput
    {
        get
        {
            return _totalAmountImput;
        }
        set
        {
            SetProperty(ref _totalAmountImput, value, "TotalAmountImput");
        }
    }

    decimal _totalBalance;
    public decimal TotalBalance
    {
        get
        {
            return _totalBalance;
        }
        set
        {
            SetProperty(ref _totalBalance, value, "TotalBalance");
        }
    }

    /// <summary>
    /// TotalInterest reads 0 until set, the decimal default.
    /// </summary>
    decimal _totalInterest;
    public decimal TotalInterest
    {
        get
        {
            return _totalInterest;
        }
        set
        {
            SetProperty(ref _totalInterest, value, "TotalInterest");
        }
    }

    /// <summary>
    /// LastReceiptGenerate is text, not a number, so the value is kept exactly as the caller
    /// formats it.
    /// </summary>
    string _lastReceiptGenerate;
    public string LastReceiptGenerate
    {
        get
        {
            return _lastReceiptGenerate;
        }
        set
        {
            SetProperty(ref _lastReceiptGenerate, value, "LastReceiptGenerate");
        }
    }

    /// <summary>
    /// Id, TenantId, CustomerId, BoxId, ShopId and EmployeeId are ints that read 0 until assigned.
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
    /// AccountNum is a string, so leading zeros are kept.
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
    /// CustomerId and CustomerFullName are not linked, so the name must be set alongside the id.
    /// </summary>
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
    /// Ruc is free text with no format check.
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

    int _boxId;
    public int BoxId
    {
        get
        {
            return _boxId;
        }
        set
        {
            SetProperty(ref _boxId, value, "BoxId");
        }
    }

    /// <summary>
    /// SerialId is only stored here. Nothing in this class creates a Guid, so it holds whatever
    /// value the caller assigns.
    /// </summary>
    Guid _serialId;
    public Guid SerialId
    {
        get
        {
            return _serialId;
        }
        set
        {
            SetProperty(ref _serialId, value, "SerialId");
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

    /// <summary>
    /// ShopName is a plain string kept apart from ShopId, so a later change to ShopId leaves
    /// ShopName as it was. The same goes for EmployeeName and EmployeeId.
    /// </summary>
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
    /// CreditLimit is held as its own decimal in this object, and nothing here compares it with
    /// TotalBalance.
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

    /// <summary>
    /// CustomerPhone and CustomerCity stay null until set and accept any text.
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

    /// <summary>
    /// UserId is stored as given, with no lookup or check in this class.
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
            // As in every setter here, the name literal passed to SetProperty must be kept in step
            // with the property name.
            SetProperty(ref _userId, value, "UserId");
        }
    }
}
