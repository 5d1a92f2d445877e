/*
 * WithHoldingTaxBind: holds DateRetention, TipoComprobanteId, TaxPayerStatus, IsRetentionIVA, TaxIva5,
 * TaxIva10, IsRetentionRenta, Total and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Serializable, holding every value as an independent field: no setter updates another property,
/// so totals, amounts and percentages agree only if callers set each of them.
/// </summary>
[System.Serializable]
public class WithHoldingTaxBind : BindableBase
{
    /// <summary>
    /// DateRetention, like PurchaseDate, starts at DateTime.MinValue, so an unset date reads as the
    /// first day of year 1, not as today.
    /// </summary>
    DateTime _dateRetention;
    public DateTime DateRetention
    {
        get
        {
            return _dateRetention;
        }
        set
        {
            SetProperty(ref _dateRetention, value, "DateRetention");
        }
    }

    /// <summary>
    /// TipoComprobanteId is an int starting at 0; the class holds no list to check it against.
    /// </summary>
    int _tipoComprobanteId;
    public int TipoComprobanteId
    {
        get
        {
            return _tipoComprobanteId;
        }
        set
        {
            SetProperty(ref _tipoComprobanteId, value, "TipoComprobanteId");
        }
    }

    /// <summary>
    /// TaxPayerStatus is kept as a string, not an id, and starts null.
    /// </summary>
    string _taxPayerStatus;
    public string TaxPayerStatus
    {
        get
        {
            return _taxPayerStatus;
        }
        set
        {
            SetProperty(ref _taxPayerStatus, value, "TaxPayerStatus");
        }
    }

    /// <summary>
    /// IsRetentionIVA and IsRetentionRenta are independent flags, both false on a new instance;
    /// setting either does not clear or fill the matching amount fields.
    /// </summary>
    bool _isRetentionIVA;
    public bool IsRetentionIVA
    {
        get
        {
            return _isRetentionIVA;
        }
        set
        {
            SetProperty(ref _isRetentionIVA, value, "IsRetentionIVA");
        }
    }

    /// <summary>
    /// TaxIva5 and TaxIva10 are decimals stored as given; nothing here derives them from TotalIva5
    /// or TotalIva10.
    /// </summary>
    decimal _taxIva5;
    public decimal TaxIva5
    {
        get
        {
            return _taxIva5;
        }
        set
        {
            SetProperty(ref _taxIva5, value, "TaxIva5");
        }
    }

    decimal _taxIva10;
    public decimal TaxIva10
    {
        get
        {
            return _taxIva10;
        }
        set
        {
            SetProperty(ref _taxIva10, value, "TaxIva10");
        }
    }

    bool _isRetentionRenta;
    public bool IsRetentionRenta
    {
        get
        {
            return _isRetentionRenta;
        }
        set
        {
            SetProperty(ref _isRetentionRenta, value, "IsRetentionRenta");
        }
    }

    /// <summary>
    /// Total and TotalInvoice are two separate fields, as are TotalTax and TaxTotal; each pair can
    /// hold different values, since no setter copies one into the other.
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

    /// <summary>
    /// TotalTax starts at 0 like Total, so a caller that fills Total without TotalTax leaves the
    /// tax at 0.
    /// </summary>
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

    /// <summary>
    /// RetentionIva5 and RetentionIva10 are amounts, not rates; each starts at 0 and changes only
    /// through its own setter.
    /// </summary>
    decimal _retentionIva5;
    public decimal RetentionIva5
    {
        get
        {
            return _retentionIva5;
        }
        set
        {
            SetProperty(ref _retentionIva5, value, "RetentionIva5");
        }
    }

    /// <summary>
    /// The percent fields sit beside the amounts but are not applied to them: setting
    /// RetentionPercentIva5 to 30 leaves RetentionIva5 at whatever it held, for example still 0.
    /// </summary>
    decimal _retentionPercentIva5;
    public decimal RetentionPercentIva5
    {
        get
        {
            return _retentionPercentIva5;
        }
        set
        {
            SetProperty(ref _retentionPercentIva5, value, "RetentionPercentIva5");
        }
    }

    decimal _retentionIva10;
    public decimal RetentionIva10
    {
        get
        {
            return _retentionIva10;
        }
        set
        {
            SetProperty(ref _retentionIva10, value, "RetentionIva10");
        }
    }

    decimal _retentionPercentIva10;
    public decimal RetentionPercentIva10
    {
        get
        {
            return _retentionPercentIva10;
        }
        set
        {
            SetProperty(ref _retentionPercentIva10, value, "RetentionPercentIva10");
        }
    }

    /// <summary>
    /// RetentionRenta and its percent behave the same way: storing 10 in RetentionPercentRenta
    /// leaves RetentionRenta unchanged.
    /// </summary>
    decimal _retentionRenta;
    public decimal RetentionRenta
    {
        get
        {
            return _retentionRenta;
        }
        set
        {
            SetProperty(ref _retentionRenta, value, "RetentionRenta");
        }
    }

    decimal _retentionPercentRenta;
    public decimal RetentionPercentRenta
    {
        get
        {
            return _retentionPercentRenta;
        }
        set
        {
            SetProperty(ref _retentionPercentRenta, value, "RetentionPercentRenta");
        }
    }

    /// <summary>
    /// RetentionTotalGeneral is not summed from RetentionIva5, RetentionIva10 and RetentionRenta;
    /// with those at 100, 200 and 50 it still reads 0 unless a caller sets it.
    /// </summary>
    decimal _retentionTotalGeneral;
    public decimal RetentionTotalGeneral
    {
        get
        {
            return _retentionTotalGeneral;
        }
        set
        {
            SetProperty(ref _retentionTotalGeneral, value, "RetentionTotalGeneral");
        }
    }

    /// <summary>
    /// RetentionCabeza and RetentionTonelada are further decimal amounts that start at 0 and take
    /// part in no calculation here.
    /// </summary>
    decimal _retentionCabeza;
    public decimal RetentionCabeza
    {
        get
        {
            return _retentionCabeza;
        }
        set
        {
            SetProperty(ref _retentionCabeza, value, "RetentionCabeza");
        }
    }

    decimal _retentionTonelada;
    public decimal RetentionTonelada
    {
        get
        {
            return _retentionTonelada;
        }
        set
        {
            SetProperty(ref _retentionTonelada, value, "RetentionTonelada");
        }
    }

    /// <summary>
    /// ConceptRetentionTaxIva and ConceptRetentionRenta start null rather than empty, so code that
    /// concatenates or trims them needs a null check.
    /// </summary>
    string _conceptRetentionTaxIva;
    public string ConceptRetentionTaxIva
    {
        get
        {
            return _conceptRetentionTaxIva;
        }
        set
        {
            SetProperty(ref _conceptRetentionTaxIva, value, "ConceptRetentionTaxIva");
        }
    }

    string _conceptRetentionRenta;
    public string ConceptRetentionRenta
    {
        get
        {
            return _conceptRetentionRenta;
        }
        set
        {
            SetProperty(ref _conceptRetentionRenta, value, "ConceptRetentionRenta");
        }
    }

    /// <summary>
    /// Exchange and ChangeType are separate decimals starting at 0; neither converts any amount
    /// here, and a rate left at 0 makes any product computed with it 0.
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

    decimal _changeType;
    public decimal ChangeType
    {
        get
        {
            return _changeType;
        }
        set
        {
            SetProperty(ref _changeType, value, "ChangeType");
        }
    }

    /// <summary>
    /// Id and TenantId start at 0, which is also what an instance reports before any value is
    /// loaded.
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

    int _tenantId;
    public int TenantId
    {
        get
        {
            return _tenantId;
        }
        set
        {
            SetProperty(ref _tenantId, value, "TenantId");
        }
    }

    /// <summary>
    /// PurchaseDate is independent of DateRetention; nothing here orders the two dates.
    /// </summary>
    DateTime _purchaseDate;
    public DateTime PurchaseDate
    {
        get
        {
            return _purchaseDate;
        }
        set
        {
            SetProperty(ref _purchaseDate, value, "PurchaseDate");
        }
    }

    /// <summary>
    /// InvoiceNum is a long, so it holds numbers above the int limit of 2,147,483,647, up to
    /// 9,223,372,036,854,775,807.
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

    /// <summary>
    /// OperationTypeId, ProviderId, PurchaseId, MoneyId, ShopId, BoxId and CarrierId are bare ints;
    /// the name strings further down are not filled from them.
    /// </summary>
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

    int _providerId;
    public int ProviderId
    {
        get
        {
            return _providerId;
        }
        set
        {
            SetProperty(ref _providerId, value, "ProviderId");
        }
    }

    int _purchaseId;
    public int PurchaseId
    {
        get
        {
            return _purchaseId;
        }
        set
        {
            SetProperty(ref _purchaseId, value, "PurchaseId");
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

    /// <summary>
    /// UserId is a Guid, unlike the int ids around it, and its text is held apart in UserName.
    /// </summary>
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

    int _carrierId;
    public int CarrierId
    {
        get
        {
            return _carrierId;
        }
        set
        {
            SetProperty(ref _carrierId, value, "CarrierId");
        }
    }

    /// <summary>
    /// ImportExpence holds a decimal amount independently of ItsImport; setting ItsImport to false
    /// does not reset it.
    /// </summary>
    decimal _importExpence;
    public decimal ImportExpence
    {
        get
        {
            return _importExpence;
        }
        set
        {
            SetProperty(ref _importExpence, value, "ImportExpence");
        }
    }

    bool _itsImport;
    public bool ItsImport
    {
        get
        {
            return _itsImport;
        }
        set
        {
            SetProperty(ref _itsImport, value, "ItsImport");
        }
    }

    /// <summary>
    /// Status is a bare bool starting false, so a new instance reads as false until loaded.
    /// </summary>
    bool _status;
    public bool Status
    {
        get
        {
            return _status;
        }
        set
        {
            SetProperty(ref _status, value, "Status");
        }
    }

    /// <summary>
    /// Note starts null and has no length limit here.
    /// </summary>
    string _note;
    public string Note
    {
        get
        {
            return _note;
        }
        set
        {
            SetProperty(ref _note, value, "Note");
        }
    }

    /// <summary>
    /// Timbrado and ProviderRuc are strings, so leading zeros in them are kept exactly, which
    /// numeric fields would drop.
    /// </summary>
    string _timbrado;
    public string Timbrado
    {
        get
        {
            return _timbrado;
        }
        set
        {
            SetProperty(ref _timbrado, value, "Timbrado");
        }
    }

    string _providerRuc;
    public string ProviderRuc
    {
        get
        {
            return _providerRuc;
        }
        set
        {
            SetProperty(ref _providerRuc, value, "ProviderRuc");
        }
    }

    /// <summary>
    /// ProviderName, MoneyName, ShopName, BoxName, UserName, OperationTypeName and CarrierName are
    /// not refreshed when the matching id changes, since no setter here links them.
    /// </summary>
    string _providerName;
    public string ProviderName
    {
        get
        {
            return _providerName;
        }
        set
        {
            SetProperty(ref _providerName, value, "ProviderName");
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

    string _shopName;
    public string ShopName
    {
        get
        {
            return _shopName;
        }
        set
        {
            SetProperty(ref _shopName, value, "ShopName");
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

    string _userName;
    public string UserName
    {
        get
        {
            return _userName;
        }
        set
        {
            SetProperty(ref _userName, value, "UserName");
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

    string _carrierName;
    public string CarrierName
    {
        get
        {
            return _carrierName;
        }
        set
        {
            SetProperty(ref _carrierName, value, "CarrierName");
        }
    }

    /// <summary>
    /// MoneyISO4217 is a string, so an ISO 4217 three-letter code is stored as text; the class does
    /// not check its length or letters.
    /// </summary>
    string _moneyISO4217;
    public string MoneyISO4217
    {
        get
        {
            return _moneyISO4217;
        }
        set
        {
            SetProperty(ref _moneyISO4217, value, "MoneyISO4217");
        }
    }

    /// <summary>
    /// Condition and WithholdingConditionSET are separate free strings, both null until set, with
    /// no check that they agree.
    /// </summary>
    string _condition;
    public string Condition
    {
        get
        {
            return _condition;
        }
        set
        {
            SetProperty(ref _condition, value, "Condition");
        }
    }

    string _withholdingConditionSET;
    public string WithholdingConditionSET
    {
        get
        {
            return _withholdingConditionSET;
        }
        set
        {
            SetProperty(ref _withholdingConditionSET, value, "WithholdingConditionSET");
        }
    }

    /// <summary>
    /// TotalExenta, TotalIva5 and TotalIva10 are not summed into TotalInvoice, so with 1000, 500
    /// and 300 in them TotalInvoice still reads whatever was last set.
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

    decimal _taxTotal;
    public decimal TaxTotal
    {
        get
        {
            return _taxTotal;
        }
        set
        {
            SetProperty(ref _taxTotal, value, "TaxTotal");
        }
    }

    decimal _totalExenta;
    public decimal TotalExenta
    {
        get
        {
            return _totalExenta;
        }
        set
        {
            SetProperty(ref _totalExenta, value, "TotalExenta");
        }
    }

    decimal _totalIva5;
    public decimal TotalIva5
    {
        get
        {
            return _totalIva5;
        }
        set
        {
            SetProperty(ref _totalIva5, value, "TotalIva5");
        }
    }

    /// <summary>
    /// Every decimal here, TotalIva10 included, starts at 0 and keeps base-10 precision, so amounts
    /// like 0.1 add up exactly.
    /// </summary>
    decimal _totalIva10;
    public decimal TotalIva10
    {
        get
        {
            return _totalIva10;
        }
        set
        {
            SetProperty(ref _totalIva10, value, "TotalIva10");
        }
    }
}
