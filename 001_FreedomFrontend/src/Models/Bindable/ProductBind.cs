/*
 * ProductBind: holds Id, Code, CodeProvider, Barcode, Name, GenericName, SalePrice, TenantId and more
 * as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Gathers a product's data into one flat object: codes and names, prices, stock limits and
/// quantity, tax and cost figures, Line, Shelving, Side and SectorId, several flags, paired ids and
/// display names for brand, group, subgroup, measure, package, priority, sector and source, a list
/// of sale prices and an image address. Every property stores its value through SetProperty, with
/// its name as a literal string.
/// </summary>
[System.Serializable]
public class ProductBind : BindableBase
{
    /// <summary>
    /// Id defaults to 0 until assigned, as do the other int ids on this class.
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

    /// <summary>
    /// Code, CodeProvider and Barcode are three independent strings; setting one does not fill the
    /// others.
    /// </summary>
    string _code;
    public string Code
    {
        get
        {
            return _code;
        }
        set
        {
            SetProperty(ref _code, value, "Code");
        }
    }

    string _codeProvider;
    public string CodeProvider
    {
        get
        {
            return _codeProvider;
        }
        set
        {
            SetProperty(ref _codeProvider, value, "CodeProvider");
        }
    }

    string _barcode;
    public string Barcode
    {
        get
        {
            return _barcode;
        }
        set
        {
            SetProperty(ref _barcode, value, "Barcode");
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
    /// GenericName is stored apart from Name and is not derived from it.
    /// </summary>
    string _genericName;
    public string GenericName
    {
        get
        {
            return _genericName;
        }
        set
        {
            SetProperty(ref _genericName, value, "GenericName");
        }
    }

    /// <summary>
    /// SalePrice is a single decimal kept separately from the Prices list further down; changing an
    /// entry in Prices does not update SalePrice, and setting SalePrice does not touch the list.
    /// </summary>
    decimal _salePrice;
    public decimal SalePrice
    {
        get
        {
            return _salePrice;
        }
        set
        {
            SetProperty(ref _salePrice, value, "SalePrice");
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
    /// Installment and PriceLevel are plain ints with no range enforced in their setters, so 0 or a
    /// negative number is stored as given.
    /// </summary>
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

    int _priceLevel;
    public int PriceLevel
    {
        get
        {
            return _priceLevel;
        }
        set
        {
            SetProperty(ref _priceLevel, value, "PriceLevel");
        }
    }

    /// <summary>
    /// MoneyId is an int with no name field beside it on this class.
    /// </summary>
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
    /// QuantityPrice is decimal, so a fractional value such as 2.5 is held exactly.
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

    int _column;
    public int Column
    {
        get
        {
            return _column;
        }
        set
        {
            SetProperty(ref _column, value, "Column");
        }
    }

    /// <summary>
    /// Expiration and Manufactory are non-nullable DateTime fields, so a product without either
    /// date reads DateTime.MinValue; code that compares Expiration with today will see that value
    /// as long past.
    /// </summary>
    DateTime _expiration;
    public DateTime Expiration
    {
        get
        {
            return _expiration;
        }
        set
        {
            SetProperty(ref _expiration, value, "Expiration");
        }
    }

    int _line;
    public int Line
    {
        get
        {
            return _line;
        }
        set
        {
            SetProperty(ref _line, value, "Line");
        }
    }

    DateTime _manufactory;
    public DateTime Manufactory
    {
        get
        {
            return _manufactory;
        }
        set
        {
            SetProperty(ref _manufactory, value, "Manufactory");
        }
    }

    /// <summary>
    /// SectorId pairs with SectorName, which is declared much further down; the two are set
    /// independently.
    /// </summary>
    int _sectorId;
    public int SectorId
    {
        get
        {
            return _sectorId;
        }
        set
        {
            SetProperty(ref _sectorId, value, "SectorId");
        }
    }

    int _shelving;
    public int Shelving
    {
        get
        {
            return _shelving;
        }
        set
        {
            SetProperty(ref _shelving, value, "Shelving");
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

    int _side;
    public int Side
    {
        get
        {
            return _side;
        }
        set
        {
            SetProperty(ref _side, value, "Side");
        }
    }

    /// <summary>
    /// CostPriceId and StockId are ids held next to the CostPrice and StockQuantity values below;
    /// the setters do not link an id to its value.
    /// </summary>
    int _costPriceId;
    public int CostPriceId
    {
        get
        {
            return _costPriceId;
        }
        set
        {
            SetProperty(ref _costPriceId, value, "CostPriceId");
        }
    }

    int _stockId;
    public int StockId
    {
        get
        {
            return _stockId;
        }
        set
        {
            SetProperty(ref _stockId, value, "StockId");
        }
    }

    string _lote;
    public string Lote
    {
        get
        {
            return _lote;
        }
        set
        {
            SetProperty(ref _lote, value, "Lote");
        }
    }

    /// <summary>
    /// Feature, Advantage and Benefit are three separate free-text strings, each null until
    /// assigned.
    /// </summary>
    string _feature;
    public string Feature
    {
        get
        {
            return _feature;
        }
        set
        {
            SetProperty(ref _feature, value, "Feature");
        }
    }

    string _advantage;
    public string Advantage
    {
        get
        {
            return _advantage;
        }
        set
        {
            SetProperty(ref _advantage, value, "Advantage");
        }
    }

    string _benefit;
    public string Benefit
    {
        get
        {
            return _benefit;
        }
        set
        {
            SetProperty(ref _benefit, value, "Benefit");
        }
    }

    /// <summary>
    /// StockMin and StockMax are independent decimals; nothing here requires StockMin to be at most
    /// StockMax, so a pair such as 10 and 5 is stored unchanged.
    /// </summary>
    decimal _stockMin;
    public decimal StockMin
    {
        get
        {
            return _stockMin;
        }
        set
        {
            SetProperty(ref _stockMin, value, "StockMin");
        }
    }

    decimal _stockMax;
    public decimal StockMax
    {
        get
        {
            return _stockMax;
        }
        set
        {
            SetProperty(ref _stockMax, value, "StockMax");
        }
    }

    /// <summary>
    /// TaxRate is a bare decimal and PayTax below is a separate flag; the setters do not tie one to
    /// the other, so a rate can be held while PayTax is false.
    /// </summary>
    decimal _taxRate;
    public decimal TaxRate
    {
        get
        {
            return _taxRate;
        }
        set
        {
            SetProperty(ref _taxRate, value, "TaxRate");
        }
    }

    decimal _weight;
    public decimal Weight
    {
        get
        {
            return _weight;
        }
        set
        {
            SetProperty(ref _weight, value, "Weight");
        }
    }

    /// <summary>
    /// CostPrice, MaxDiscount and ComissionSale are decimals stored as given; none of them is
    /// checked against SalePrice here.
    /// </summary>
    decimal _costPrice;
    public decimal CostPrice
    {
        get
        {
            return _costPrice;
        }
        set
        {
            SetProperty(ref _costPrice, value, "CostPrice");
        }
    }

    decimal _maxDiscount;
    public decimal MaxDiscount
    {
        get
        {
            return _maxDiscount;
        }
        set
        {
            SetProperty(ref _maxDiscount, value, "MaxDiscount");
        }
    }

    decimal _comissionSale;
    public decimal ComissionSale
    {
        get
        {
            return _comissionSale;
        }
        set
        {
            SetProperty(ref _comissionSale, value, "ComissionSale");
        }
    }

    /// <summary>
    /// QuantityBox is decimal rather than int, so non-whole values can be stored.
    /// </summary>
    decimal _quantityBox;
    public decimal QuantityBox
    {
        get
        {
            return _quantityBox;
        }
        set
        {
            SetProperty(ref _quantityBox, value, "QuantityBox");
        }
    }

    /// <summary>
    /// IsActive defaults to false, so a newly constructed ProductBind reads as inactive until the
    /// flag is set.
    /// </summary>
    bool _isActive;
    public bool IsActive
    {
        get
        {
            return _isActive;
        }
        set
        {
            SetProperty(ref _isActive, value, "IsActive");
        }
    }

    /// <summary>
    /// StockQuantity is a decimal held apart from StockMin and StockMax; no setter compares it with
    /// them.
    /// </summary>
    decimal _stockQuantity;
    public decimal StockQuantity
    {
        get
        {
            return _stockQuantity;
        }
        set
        {
            SetProperty(ref _stockQuantity, value, "StockQuantity");
        }
    }

    bool _payTax;
    public bool PayTax
    {
        get
        {
            return _payTax;
        }
        set
        {
            SetProperty(ref _payTax, value, "PayTax");
        }
    }

    /// <summary>
    /// AlterStock and IsService are independent flags; setting IsService does not change
    /// AlterStock.
    /// </summary>
    bool _alterStock;
    public bool AlterStock
    {
        get
        {
            return _alterStock;
        }
        set
        {
            SetProperty(ref _alterStock, value, "AlterStock");
        }
    }

    /// <summary>
    /// From here the class pairs an id with a display name for brand, group, measure, package,
    /// priority, source and subgroup. Each half has its own setter, so changing BrandId leaves
    /// BrandName as it was until a caller sets it too.
    /// </summary>
    int _brandId;
    public int BrandId
    {
        get
        {
            return _brandId;
        }
        set
        {
            SetProperty(ref _brandId, value, "BrandId");
        }
    }

    string _brandName;
    public string BrandName
    {
        get
        {
            return _brandName;
        }
        set
        {
            SetProperty(ref _brandName, value, "BrandName");
        }
    }

    int _groupId;
    public int GroupId
    {
        get
        {
            return _groupId;
        }
        set
        {
            SetProperty(ref _groupId, value, "GroupId");
        }
    }

    string _groupName;
    public string GroupName
    {
        get
        {
            return _groupName;
        }
        set
        {
            SetProperty(ref _groupName, value, "GroupName");
        }
    }

    bool _isService;
    public bool IsService
    {
        get
        {
            return _isService;
        }
        set
        {
            SetProperty(ref _isService, value, "IsService");
        }
    }

    int _measureId;
    public int MeasureId
    {
        get
        {
            return _measureId;
        }
        set
        {
            SetProperty(ref _measureId, value, "MeasureId");
        }
    }

    string _measureName;
    public string MeasureName
    {
        get
        {
            return _measureName;
        }
        set
        {
            SetProperty(ref _measureName, value, "MeasureName");
        }
    }

    int _packageId;
    public int PackageId
    {
        get
        {
            return _packageId;
        }
        set
        {
            SetProperty(ref _packageId, value, "PackageId");
        }
    }

    string _packageName;
    public string PackageName
    {
        get
        {
            return _packageName;
        }
        set
        {
            SetProperty(ref _packageName, value, "PackageName");
        }
    }

    int _priorityId;
    public int PriorityId
    {
        get
        {
            return _priorityId;
        }
        set
        {
            SetProperty(ref _priorityId, value, "PriorityId");
        }
    }

    string _priorityName;
    public string PriorityName
    {
        get
        {
            return _priorityName;
        }
        set
        {
            SetProperty(ref _priorityName, value, "PriorityName");
        }
    }

    bool _proCheck;
    public bool ProCheck
    {
        get
        {
            return _proCheck;
        }
        set
        {
            SetProperty(ref _proCheck, value, "ProCheck");
        }
    }

    string _sectorName;
    public string SectorName
    {
        get
        {
            return _sectorName;
        }
        set
        {
            SetProperty(ref _sectorName, value, "SectorName");
        }
    }

    int _sourceId;
    public int SourceId
    {
        get
        {
            return _sourceId;
        }
        set
        {
            SetProperty(ref _sourceId, value, "SourceId");
        }
    }

    string _sourceName;
    public string SourceName
    {
        get
        {
            return _sourceName;
        }
        set
        {
            SetProperty(ref _sourceName, value, "SourceName");
        }
    }

    int _subgroupId;
    public int SubgroupId
    {
        get
        {
            return _subgroupId;
        }
        set
        {
            SetProperty(ref _subgroupId, value, "SubgroupId");
        }
    }

    /// <summary>
    /// The property is SubGroupName with a capital G while its id is SubgroupId; bindings have to
    /// use each spelling exactly, since the literal strings passed to SetProperty follow the
    /// property names.
    /// </summary>
    string _subGroupName;
    public string SubGroupName
    {
        get
        {
            return _subGroupName;
        }
        set
        {
            SetProperty(ref _subGroupName, value, "SubGroupName");
        }
    }

    /// <summary>
    /// Wholesaler is a bool flag, false until assigned.
    /// </summary>
    bool _wholesaler;
    public bool Wholesaler
    {
        get
        {
            return _wholesaler;
        }
        set
        {
            SetProperty(ref _wholesaler, value, "Wholesaler");
        }
    }

    /// <summary>
    /// Prices holds a reference to a List of SalePriceRTO and is null until assigned. Adding to or
    /// removing from that list does not run this setter, so only replacing the whole list passes
    /// through SetProperty.
    /// </summary>
    List<SalePriceRTO> _prices;
    public List<SalePriceRTO> Prices
    {
        get
        {
            return _prices;
        }
        set
        {
            SetProperty(ref _prices, value, "Prices");
        }
    }

    /// <summary>
    /// UrlPrimaryImage is a string kept as given; nothing here loads or checks it.
    /// </summary>
    string _urlPrimaryImage;
    public string UrlPrimaryImage
    {
        get
        {
            return _urlPrimaryImage;
        }
        set
        {
            SetProperty(ref _urlPrimaryImage, value, "UrlPrimaryImage");
        }
    }

    /// <summary>
    /// FractionalUnit is a double while the other quantities are decimal. C# has no implicit
    /// conversion between the two, so arithmetic that mixes it with StockQuantity needs an explicit
    /// cast, and a double may not hold a value such as 0.1 exactly.
    /// </summary>
    double _fractionalUnit;
    public double FractionalUnit
    {
        get
        {
            return _fractionalUnit;
        }
        set
        {
            SetProperty(ref _fractionalUnit, value, "FractionalUnit");
        }
    }
}
