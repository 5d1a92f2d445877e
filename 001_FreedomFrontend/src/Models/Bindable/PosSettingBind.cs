/*
 * PosSettingBind: holds InvoicePrinter, SaleNotePrinter, PreSaleNotePrinter, Id, IsSaleImputQuantity,
 * TermTypeDefault, PosDocumentId, PrintFormatControlInternoId and more as a bindable object for the
 * screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Holds one set of point-of-sale settings: three printer names as strings, a quantity-input flag,
/// a default term type, a document id and four print format ids. Every property routes through
/// SetProperty with a literal name.
/// </summary>
[System.Serializable]
public class PosSettingBind : BindableBase
{
    /// <summary>
    /// Printer names are plain strings and stay null until set; the class does not check them
    /// against any list of printers.
    /// </summary>
    string _invoicePrinter;
    public string InvoicePrinter
    {
        get
        {
            return _invoicePrinter;
        }
        set
        {
            SetProperty(ref _invoicePrinter, value, "InvoicePrinter");
        }
    }

    string _saleNotePrinter;
    public string SaleNotePrinter
    {
        get
        {
            return _saleNotePrinter;
        }
        set
        {
            SetProperty(ref _saleNotePrinter, value, "SaleNotePrinter");
        }
    }

    string _preSaleNotePrinter;
    public string PreSaleNotePrinter
    {
        get
        {
            return _preSaleNotePrinter;
        }
        set
        {
            SetProperty(ref _preSaleNotePrinter, value, "PreSaleNotePrinter");
        }
    }

    /// <summary>
    /// Id is a Guid, unlike the int ids on the other bind objects, so it is Guid.Empty until
    /// assigned.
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

    bool _isSaleImputQuantity;
    public bool IsSaleImputQuantity
    {
        get
        {
            return _isSaleImputQuantity;
        }
        set
        {
            SetProperty(ref _isSaleImputQuantity, value, "IsSaleImputQuantity");
        }
    }

    /// <summary>
    /// TermTypeDefault is a string while PayOffCalculatorBind.TermType is an int, so copying
    /// between the two requires a parse or format step.
    /// </summary>
    string _termTypeDefault;
    public string TermTypeDefault
    {
        get
        {
            return _termTypeDefault;
        }
        set
        {
            SetProperty(ref _termTypeDefault, value, "TermTypeDefault");
        }
    }

    /// <summary>
    /// PosDocumentId is an int, the same type as PosDocumentBind.Id; nothing here ties the two
    /// together.
    /// </summary>
    int _posDocumentId;
    public int PosDocumentId
    {
        get
        {
            return _posDocumentId;
        }
        set
        {
            SetProperty(ref _posDocumentId, value, "PosDocumentId");
        }
    }

    /// <summary>
    /// The four print format ids default to 0 and are independent of the printer name strings
    /// above.
    /// </summary>
    int _printFormatControlInternoId;
    public int PrintFormatControlInternoId
    {
        get
        {
            return _printFormatControlInternoId;
        }
        set
        {
            SetProperty(ref _printFormatControlInternoId, value, "PrintFormatControlInternoId");
        }
    }

    int _printFormatInvoiceId;
    public int PrintFormatInvoiceId
    {
        get
        {
            return _printFormatInvoiceId;
        }
        set
        {
            SetProperty(ref _printFormatInvoiceId, value, "PrintFormatInvoiceId");
        }
    }

    int _printFormatReceiptId;
    public int PrintFormatReceiptId
    {
        get
        {
            return _printFormatReceiptId;
        }
        set
        {
            SetProperty(ref _printFormatReceiptId, value, "PrintFormatReceiptId");
        }
    }

    int _printFormatPreSaleId;
    public int PrintFormatPreSaleId
    {
        get
        {
            return _printFormatPreSaleId;
        }
        set
        {
            SetProperty(ref _printFormatPreSaleId, value, "PrintFormatPreSaleId");
        }
    }
}
