/*
 * CustomerDebtDetailBind: holds ImputValue, Balance, InterestOnArrears, Invoice, Id, IsChosePayment as
 * a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Serializable, so formatter-based serialization stores the six fields directly, the nullable
/// Invoice included.
/// </summary>
[System.Serializable]
public class CustomerDebtDetailBind : BindableBase
{
    /// <summary>
    /// ImputValue, Balance and InterestOnArrears are independent decimals. Setting ImputValue does
    /// not lower Balance, which keeps its own value until it is assigned.
    /// </summary>
    decimal _imputValue;
    public decimal ImputValue
    {
        get
        {
            return _imputValue;
        }
        set
        {
            SetProperty(ref _imputValue, value, "ImputValue");
        }
    }

    decimal _balance;
    public decimal Balance
    {
        get
        {
            return _balance;
        }
        set
        {
            SetProperty(ref _balance, value, "Balance");
        }
    }

    decimal _interestOnArrears;
    public decimal InterestOnArrears
    {
        get
        {
            return _interestOnArrears;
        }
        set
        {
            SetProperty(ref _interestOnArrears, value, "InterestOnArrears");
        }
    }

    /// <summary>
    /// Nullable, so null stands for no invoice number. The setter accepts null as readily as a
    /// number.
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
    /// IsChosePayment is false until set, the bool default.
    /// </summary>
    bool _isChosePayment;
    public bool IsChosePayment
    {
        get
        {
            return _isChosePayment;
        }
        set
        {
            SetProperty(ref _isChosePayment, value, "IsChosePayment");
        }
    }
}
