/*
 * SaleBind: holds CustomerName, MoneyId, MoneyName, CustomerRuc, TotalInvoice, BoxId,
 * CustomerAccountName, CreditLimit and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Holds the header of a sale for the screens: customer, account, money, operation type, shop and
/// totals, each kept in a private field and written through SetProperty with its property name as a
/// string. Ids sit next to their display names (MoneyId and MoneyName, OperationTypeId and
/// OperationTypeName, CustomerAccountId and CustomerAccountName), and no setter keeps a pair in
/// step, so changing an id leaves the matching name as it was. None of the totals is derived from
/// another here.
/// </summary>
[System.Serializable]
public class SaleBind : BindableBase
{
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
    /// Kept as text and not checked; any format rules are left to whoever sets it.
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

    /// <summary>
    /// Stored apart from TotalNet below; setting one does not change the other.
    /// </summary>
    decimal _totalInvoice;
    public decimal TotalInvoice
    {
        get
        {
            return _totalInvoice;
        }
        set
        {
            SetProperty(ref _totalInvoice, value, "TotalInvoice");
        }
    }

    /// <summary>
    /// BoxId and ShopId are independent ints; neither is checked against the other.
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
    /// A string, not a decimal, so any figure here is display text and cannot be summed or compared
    /// as a number without parsing.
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
    /// Stored next to CustomerId and CustomerAccountId; the three ids are set independently.
    /// </summary>
    int _personId;
    public int PersonId
    {
        get
        {
            return _personId;
        }
        set
        {
            SetProperty(ref _personId, value, "PersonId");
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
    /// Kept apart from MoneyName and MoneyId; each is filled separately.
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
    /// Zero until assigned, so a value read before a money is chosen is 0.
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
    /// Held as a count of places only; no setter here rounds anything with it.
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
    /// The three MoneyReference fields are plain strings set independently; nothing in this class
    /// reads them.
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
    /// Integer Id kept alongside the Guid SerialId below; each is set on its own.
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
    /// Guid.Empty until assigned.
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

    /// <summary>
    /// Set directly; the class does not derive it from TotalInvoice or from any line.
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
    /// Nullable, so an unset value stays null and is distinct from 0; readers have to handle the
    /// null case.
    /// </summary>
    long? _invoice;
    public long? Invoice
    {
        get
        {
            return _invoice;
        }
        set
        {
            SetProperty(ref _invoice, value, "Invoice");
        }
    }
}
