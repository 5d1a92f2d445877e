/*
 * CustomerPaymentBind: holds Id, ReceiptNum, PayValue as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Serializable, so formatter-based serialization stores the three fields, the nullable one
/// included.
/// </summary>
[System.Serializable]
public class CustomerPaymentBind : BindableBase
{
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
    /// Nullable, so null means no receipt number is held. The setter stores null as readily as a
    /// number.
    /// </summary>
    long? _receiptNum;
    public long? ReceiptNum
    {
        get
        {
            return _receiptNum;
        }
        set
        {
            SetProperty(ref _receiptNum, value, "ReceiptNum");
        }
    }

    /// <summary>
    /// Decimal keeps amounts exact. No check rejects a zero or negative payment.
    /// </summary>
    decimal _payValue;
    public decimal PayValue
    {
        get
        {
            return _payValue;
        }
        set
        {
            SetProperty(ref _payValue, value, "PayValue");
        }
    }
}
