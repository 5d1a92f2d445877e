/*
 * SaleOrderBind: holds MoneyId, CustomerName, CustomerRuc, CustomerAccountName, CreditLimit,
 * CustomerId, CustomerAccountId, CustomerAddress and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Holds a sale order for the screens: customer, account, contact, shop, money, employee and user
/// details, order and delivery dates, status flags and the net, discount, gross, cost and tax
/// totals. Each value sits in a private field written through SetProperty under its own name.
/// Several values come as id and name pairs (MoneyId and MoneyName, EmployeeId and EmployeeName,
/// OperationTypeId and OperationTypeName) that no setter keeps in step. None of the totals is
/// derived from another here, so whoever fills the object has to supply all of them.
/// </summary>
[System.Serializable]
public class SaleOrderBind : BindableBase
{
    /// <summary>
    /// Zero until assigned, as are the other int ids in this class.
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
    /// Null until assigned, like every string property here.
    /// </summary>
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
    /// Kept as text and not checked here.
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

    string _customerAccountName;
    public string CustomerAccountName
    {
        get
        {
            return _customerAccountName;
        }
        set
        {
            SetProperty(ref _customerAccountName, value, "CustomerAccountName");
        }
    }

    /// <summary>
    /// A string rather than a decimal, so it holds display text and needs parsing before any
    /// comparison with a total.
    /// </summary>
    string _creditLimit;
    public string CreditLimit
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
    /// CustomerId and CustomerAccountId are set independently; nothing checks that the account
    /// belongs to the customer.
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

    int _customerAccountId;
    public int CustomerAccountId
    {
        get
        {
            return _customerAccountId;
        }
        set
        {
            SetProperty(ref _customerAccountId, value, "CustomerAccountId");
        }
    }

    /// <summary>
    /// CustomerAddress, CustomerAccount and CustomerPhone are plain strings, null until set and not
    /// validated.
    /// </summary>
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

    /// <summary>
    /// Stored apart from CustomerAccountName and CustomerAccountId; the three are set
    /// independently.
    /// </summary>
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

    /// <summary>
    /// Stored next to ShopName; changing one leaves the other as it was.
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

    /// <summary>
    /// MoneySymbol and MoneyName are both text kept apart from MoneyId.
    /// </summary>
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

    /// <summary>
    /// Zero until assigned; nothing here multiplies or divides by it.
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
    /// Only a count; no setter here rounds a total with it.
    /// </summary>
    int _decimalPlaces;
    public int DecimalPlaces
    {
        get
        {
            return _decimalPlaces;
        }
        set
        {
            SetProperty(ref _decimalPlaces, value, "DecimalPlaces");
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
    /// Kept apart from EmployeeId further down; the setters do not link them.
    /// </summary>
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
    /// Text kept next to the Guid UserId below; no setter links the two.
    /// </summary>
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
    /// The three MoneyReference strings are stored independently, and nothing in this class reads
    /// them.
    /// </summary>
    string _moneyReference1;
    public string MoneyReference1
    {
        get
        {
            return _moneyReference1;
        }
        set
        {
            SetProperty(ref _moneyReference1, value, "MoneyReference1");
        }
    }

    string _moneyReference2;
    public string MoneyReference2
    {
        get
        {
            return _moneyReference2;
        }
        set
        {
            SetProperty(ref _moneyReference2, value, "MoneyReference2");
        }
    }

    string _moneyReference3;
    public string MoneyReference3
    {
        get
        {
            return _moneyReference3;
        }
        set
        {
            SetProperty(ref _moneyReference3, value, "MoneyReference3");
        }
    }

    /// <summary>
    /// Int Id used next to the Guid SerialId; each is set on its own.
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

    /// <summary>
    /// DateTime.MinValue until assigned, and nothing here checks that DeliveryDate is not earlier
    /// than OrderDate.
    /// </summary>
    DateTime _orderDate;
    public DateTime OrderDate
    {
        get
        {
            return _orderDate;
        }
        set
        {
            SetProperty(ref _orderDate, value, "OrderDate");
        }
    }

    DateTime _deliveryDate;
    public DateTime DeliveryDate
    {
        get
        {
            return _deliveryDate;
        }
        set
        {
            SetProperty(ref _deliveryDate, value, "DeliveryDate");
        }
    }

    /// <summary>
    /// Zero until assigned; not compared with any other tenant value here.
    /// </summary>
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
    /// Guid.Empty until assigned, as is UserId.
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
    /// Status and IsProcessed are separate flags, both false on a new instance; setting one does
    /// not change the other.
    /// </summary>
    bool _status;
    public bool Status
    {
        get
        {
            return _status;
        }
        set
        {
            SetProperty(ref _status, value, "Status");
        }
    }

    bool _isProcessed;
    public bool IsProcessed
    {
        get
        {
            return _isProcessed;
        }
        set
        {
            SetProperty(ref _isProcessed, value, "IsProcessed");
        }
    }

    /// <summary>
    /// Zero until assigned; EmployeeName is not looked up from it.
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

    /// <summary>
    /// Set directly; not worked out from TotalGross and TotalDiscount, so whoever sets them has to
    /// keep them consistent.
    /// </summary>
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

    /// <summary>
    /// Stored as given; no setter subtracts it from TotalGross.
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

    /// <summary>
    /// TotalCost sits beside the sale totals, but no setter uses it.
    /// </summary>
    decimal _totalCost;
    public decimal TotalCost
    {
        get
        {
            return _totalCost;
        }
        set
        {
            SetProperty(ref _totalCost, value, "TotalCost");
        }
    }

    /// <summary>
    /// Stored as given; nothing derives it from the other totals or from any line's TaxIvaValue.
    /// </summary>
    decimal _totalTax;
    public decimal TotalTax
    {
        get
        {
            return _totalTax;
        }
        set
        {
            SetProperty(ref _totalTax, value, "TotalTax");
        }
    }

    /// <summary>
    /// BoxId has no matching name property here, unlike ShopId and ShopName.
    /// </summary>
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
    /// Null until assigned and not derived from OperationTypeId.
    /// </summary>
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
}
