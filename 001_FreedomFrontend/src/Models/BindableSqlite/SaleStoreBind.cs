/*
 * SaleStoreBind: holds JsonModel, JsonDetails, Id, Ruc, BoxId, BoxName, CustomerName, IsExpress and
 * more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.BindableSqlite;

/// <summary>
/// The properties match the fields of the SaleStore table row one for one. Each setter goes through
/// SetProperty with its own name as a string literal.
/// </summary>
[System.Serializable]
public class SaleStoreBind : BindableBase
{
    /// <summary>
    /// The sale header and its lines are plain strings. Nothing here parses or checks them, so
    /// malformed JSON only shows up where it is deserialized.
    /// </summary>
    string _jsonModel;
    public string JsonModel
    {
        get
        {
            return _jsonModel;
        }
        set
        {
            SetProperty(ref _jsonModel, value, "JsonModel");
        }
    }

    string _jsonDetails;
    public string JsonDetails
    {
        get
        {
            return _jsonDetails;
        }
        set
        {
            SetProperty(ref _jsonDetails, value, "JsonDetails");
        }
    }

    /// <summary>
    /// This is the Guid key matching SaleStore's primary key. It stays Guid.Empty until a value is
    /// set.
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

    /// <summary>
    /// BoxId and BoxName are separate fields that nothing here keeps in agreement. Setting one
    /// leaves the other unchanged, and the same holds for MoneyId and MoneyName.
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

    bool _isExpress;
    public bool IsExpress
    {
        get
        {
            return _isExpress;
        }
        set
        {
            SetProperty(ref _isExpress, value, "IsExpress");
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
    /// The date is stored exactly as given, with no conversion to or from UTC.
    /// </summary>
    DateTime _saleDate;
    public DateTime SaleDate
    {
        get
        {
            return _saleDate;
        }
        set
        {
            SetProperty(ref _saleDate, value, "SaleDate");
        }
    }

    /// <summary>
    /// Total is decimal, so money keeps its exact digits. It is set on its own and is never
    /// recomputed from JsonDetails.
    /// </summary>
    decimal _total;
    public decimal Total
    {
        get
        {
            return _total;
        }
        set
        {
            SetProperty(ref _total, value, "Total");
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
}
