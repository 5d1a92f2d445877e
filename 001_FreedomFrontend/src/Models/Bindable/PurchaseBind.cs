/*
 * PurchaseBind: holds InvoiceNum, Id, RetentionExport, Total, TotalTax, IsSelected, TotalRetention as
 * a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Holds a purchase summary for the screens: invoice number, id, totals and two flags, each stored
/// through SetProperty under its own name. Total, TotalTax and TotalRetention are independent
/// fields, and no setter recomputes another, so whoever fills the object has to keep them
/// consistent.
/// </summary>
[System.Serializable]
public class PurchaseBind : BindableBase
{
    /// <summary>
    /// A long rather than an int, so invoice numbers above 2,147,483,647 still fit.
    /// </summary>
    long _invoiceNum;
    public long InvoiceNum
    {
        get
        {
            return _invoiceNum;
        }
        set
        {
            SetProperty(ref _invoiceNum, value, "InvoiceNum");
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
    /// False by default, like IsSelected below.
    /// </summary>
    bool _retentionExport;
    public bool RetentionExport
    {
        get
        {
            return _retentionExport;
        }
        set
        {
            SetProperty(ref _retentionExport, value, "RetentionExport");
        }
    }

    /// <summary>
    /// Decimal, so values such as 0.1 are held exactly rather than as binary fractions.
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
    /// Set directly; not derived from Total or TotalTax.
    /// </summary>
    decimal _totalRetention;
    public decimal TotalRetention
    {
        get
        {
            return _totalRetention;
        }
        set
        {
            SetProperty(ref _totalRetention, value, "TotalRetention");
        }
    }
}
