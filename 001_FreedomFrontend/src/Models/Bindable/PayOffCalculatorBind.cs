/*
 * PayOffCalculatorBind: holds StartDate, AmountDelivery, LoanAmount, BalanceOwed, FeesCount, TermType
 * as a bindable object for the screens.
 */
using Freedom.Frontend.Models.AllPurpose;
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

[System.Serializable]
public class PayOffCalculatorBind : BindableBase
{
    /// <summary>
    /// StartDate holds default(DateTime), which is DateTime.MinValue, until something assigns it,
    /// for example through GetEntity.
    /// </summary>
    DateTime _startDate;
    public DateTime StartDate
    {
        get
        {
            return _startDate;
        }
        set
        {
            SetProperty(ref _startDate, value, "StartDate");
        }
    }

    decimal _amountDelivery;
    public decimal AmountDelivery
    {
        get
        {
            return _amountDelivery;
        }
        set
        {
            SetProperty(ref _amountDelivery, value, "AmountDelivery");
        }
    }

    decimal _loanAmount;
    public decimal LoanAmount
    {
        get
        {
            return _loanAmount;
        }
        set
        {
            SetProperty(ref _loanAmount, value, "LoanAmount");
        }
    }

    decimal _balanceOwed;
    public decimal BalanceOwed
    {
        get
        {
            return _balanceOwed;
        }
        set
        {
            SetProperty(ref _balanceOwed, value, "BalanceOwed");
        }
    }

    int _feesCount;
    public int FeesCount
    {
        get
        {
            return _feesCount;
        }
        set
        {
            SetProperty(ref _feesCount, value, "FeesCount");
        }
    }

    /// <summary>
    /// TermType is an int here, while PosSettingBind keeps TermTypeDefault as a string, so moving a
    /// value between them needs a conversion.
    /// </summary>
    int _termType;
    public int TermType
    {
        get
        {
            return _termType;
        }
        set
        {
            SetProperty(ref _termType, value, "TermType");
        }
    }

    /// <summary>Copies the caller's calculator model into this bind object.</summary>
    public void GetEntity(PayOffCalculator model)
    {
        // Each assignment goes through its property setter, so whatever SetProperty does on a
        // change happens once per property, in this order; code triggered by the StartDate change
        // still sees AmountDelivery and the rest holding their old values. A null model throws
        // NullReferenceException on the first read, before any property has changed.
        StartDate = model.StartDate; AmountDelivery = model.AmountDelivery; LoanAmount = model.LoanAmount;
        BalanceOwed = model.BalanceOwed; FeesCount = model.FeesCount; TermType = model.TermType;
    }
}
