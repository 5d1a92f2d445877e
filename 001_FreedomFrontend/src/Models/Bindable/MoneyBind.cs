/*
 * MoneyBind: holds InterestRate, Id, IsSelected, Exchange, DecimalPlaces, Name, Symbol as a bindable
 * object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Marked serializable, so formatter-based serialization stores all seven backing fields directly.
/// </summary>
[System.Serializable]
public class MoneyBind : BindableBase
{
    /// <summary>
    /// InterestRate is a plain decimal with no range check, so a negative rate is stored as given.
    /// </summary>
    decimal _interestRate;
    public decimal InterestRate
    {
        get
        {
            return _interestRate;
        }
        set
        {
            SetProperty(ref _interestRate, value, "InterestRate");
        }
    }

    /// <summary>
    /// Id reads 0 until assigned.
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
    /// Exchange is stored as given, zero included.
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
    /// DecimalPlaces is only stored, and nothing here rounds by it. With DecimalPlaces 2, an
    /// Exchange of 1.2345 still reads 1.2345.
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
    /// Symbol and Name are free text, null until set.
    /// </summary>
    string _symbol;
    public string Symbol
    {
        get
        {
            return _symbol;
        }
        set
        {
            SetProperty(ref _symbol, value, "Symbol");
        }
    }
}
