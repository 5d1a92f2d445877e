/*
 * SalePriceBind: holds TenantId, MoneyId, Level, ProductId, QuantityPrice, ValuePrice, Installment,
 * MoneyName and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Marked serializable so runtime serializers that check SerializableAttribute accept instances;
/// for those serializers each base type in the chain, BindableBase included, must carry the
/// attribute too.
/// </summary>
[System.Serializable]
public class SalePriceBind : BindableBase
{
    int _tenantId;
    public int TenantId
    {
        get
        {
            return _tenantId;
        }
        set
        {
            // The field is passed by ref, so SetProperty can write it directly, and the property
            // name travels as a literal string, so renaming the property leaves "TenantId" as it
            // was unless edited by hand.
            SetProperty(ref _tenantId, value, "TenantId");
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

    int _level;
    public int Level
    {
        get
        {
            return _level;
        }
        set
        {
            SetProperty(ref _level, value, "Level");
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

    /// <summary>
    /// Prices are decimal, so amounts such as 0.1 plus 0.2 sum to exactly 0.3 instead of carrying
    /// binary rounding; a new instance starts both prices at 0.
    /// </summary>
    decimal _quantityPrice;
    public decimal QuantityPrice
    {
        get
        {
            return _quantityPrice;
        }
        set
        {
            SetProperty(ref _quantityPrice, value, "QuantityPrice");
        }
    }

    decimal _valuePrice;
    public decimal ValuePrice
    {
        get
        {
            return _valuePrice;
        }
        set
        {
            SetProperty(ref _valuePrice, value, "ValuePrice");
        }
    }

    int _installment;
    public int Installment
    {
        get
        {
            return _installment;
        }
        set
        {
            SetProperty(ref _installment, value, "Installment");
        }
    }

    /// <summary>
    /// Until set, MoneyName and MoneySymbol are null rather than empty, so string calls on them
    /// need a null check.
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
}
