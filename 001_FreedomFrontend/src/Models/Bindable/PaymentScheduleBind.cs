/*
 * PaymentScheduleBind: holds Fee, Amount, Balance, DaysLate, Interest, Money, Expire, InstallmentValue
 * as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

[System.Serializable]
public class PaymentScheduleBind : BindableBase
{
    int _fee;
    public int Fee
    {
        get
        {
            return _fee;
        }
        set
        {
            SetProperty(ref _fee, value, "Fee");
        }
    }

    decimal _amount;
    public decimal Amount
    {
        get
        {
            return _amount;
        }
        set
        {
            SetProperty(ref _amount, value, "Amount");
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

    int _daysLate;
    public int DaysLate
    {
        get
        {
            return _daysLate;
        }
        set
        {
            SetProperty(ref _daysLate, value, "DaysLate");
        }
    }

    decimal _interest;
    public decimal Interest
    {
        get
        {
            return _interest;
        }
        set
        {
            SetProperty(ref _interest, value, "Interest");
        }
    }

    /// <summary>
    /// Money is held as a plain string, not an id, so the row carries the currency as whatever text
    /// the caller passes in.
    /// </summary>
    string _money;
    public string Money
    {
        get
        {
            return _money;
        }
        set
        {
            SetProperty(ref _money, value, "Money");
        }
    }

    /// <summary>
    /// Expire reads as DateTime.MinValue on an object built with the parameterless constructor,
    /// until it is set.
    /// </summary>
    DateTime _expire;
    public DateTime Expire
    {
        get
        {
            return _expire;
        }
        set
        {
            SetProperty(ref _expire, value, "Expire");
        }
    }

    decimal _installmentValue;
    public decimal InstallmentValue
    {
        get
        {
            return _installmentValue;
        }
        set
        {
            SetProperty(ref _installmentValue, value, "InstallmentValue");
        }
    }

    /// <summary>
    /// Declaring the constructor below removes C#'s implicit parameterless one, so this one is
    /// written out to keep new PaymentScheduleBind() working; it leaves the numbers at zero and
    /// Money null.
    /// </summary>
    public PaymentScheduleBind() { }

    public PaymentScheduleBind(int fee, DateTime expire, int daysLate, decimal amount, decimal interest, decimal installmentValue, decimal balance, string money)
    {
        // Arguments arrive in the order fee, expire, daysLate, amount, interest, installmentValue,
        // balance, money, which is not the property order. Amount, interest, installmentValue and
        // balance are all decimal, so swapping two of them positionally still compiles. Each value
        // goes through its setter.
        Fee = fee; Expire = expire; DaysLate = daysLate; Amount = amount;
        Interest = interest; InstallmentValue = installmentValue; Balance = balance; Money = money;
    }
}
