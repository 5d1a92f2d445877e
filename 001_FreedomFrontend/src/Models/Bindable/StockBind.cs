/*
 * StockBind: holds Id, Column, Line, Lote, ProductId, SectorId, Shelving, Side and more as a bindable
 * object for the screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Carries SerializableAttribute so serializers that require it accept the type, provided its base
/// type is marked too.
/// </summary>
[System.Serializable]
public class StockBind : BindableBase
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
    /// Column, Line, Shelving and Side are ints with no range limits here: any value, negative
    /// included, is stored as given.
    /// </summary>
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

    /// <summary>
    /// Lote is the one string among the location fields and starts null, not empty.
    /// </summary>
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
    /// ProductId, SectorId, TenantId and ShopId are bare ints; the class stores only the numbers,
    /// not the records they point to.
    /// </summary>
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
    /// Expiration and Manufactory start at DateTime.MinValue on a new instance, and nothing here
    /// requires Manufactory to come before Expiration.
    /// </summary>
    DateTime _expiration;
    public DateTime Expiration
    {
        get
        {
            return _expiration;
        }
        // A DateTime keeps the Kind it was given, so a local and a UTC value for the same moment
        // are stored with different ticks and Kind.
        set
        {
            SetProperty(ref _expiration, value, "Expiration");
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
}
