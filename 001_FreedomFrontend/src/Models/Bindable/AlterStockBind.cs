/*
 * AlterStockBind: holds Manufactory, Expiration, AlterDate, Column, TenantId, Line, Lote, NoteReason
 * and more as a bindable object for the screens.
 */
using Freedom.Utility.Bindable;
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Implements IAlterStock, so an instance can be handed straight to AlterStockValidator, which
/// reads TenantId, UserId, ProductId, ShopId, Increase, Decrease and SettingType; the location
/// fields such as Column, Line, Shelving, Side and SectorId carry no rule there. Every setter goes
/// through SetProperty with a string literal equal to the property name, so renaming a property
/// means changing its literal too, or the two fall out of step.
/// </summary>
[System.Serializable]
public class AlterStockBind : BindableBase, IAlterStock
{
    /// <summary>
    /// The three DateTime fields start at DateTime.MinValue, the struct's default, until the screen
    /// assigns them.
    /// </summary>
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

    DateTime _alterDate;
    public DateTime AlterDate
    {
        get
        {
            return _alterDate;
        }
        set
        {
            SetProperty(ref _alterDate, value, "AlterDate");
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
    /// Lote and NoteReason start as null, and nothing in this class fills them in.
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

    string _noteReason;
    public string NoteReason
    {
        get
        {
            return _noteReason;
        }
        set
        {
            SetProperty(ref _noteReason, value, "NoteReason");
        }
    }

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

    /// <summary>
    /// UserId starts as Guid.Empty until set, and the validator's UserID rule decides whether that
    /// value passes.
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

    /// <summary>
    /// Increase and Decrease are separate fields, each checked by the validator with 0 as lower
    /// bound and decimal.MaxValue as upper bound; the class itself does not stop both from being
    /// set at once.
    /// </summary>
    decimal _increase;
    public decimal Increase
    {
        get
        {
            return _increase;
        }
        set
        {
            SetProperty(ref _increase, value, "Increase");
        }
    }

    decimal _decrease;
    public decimal Decrease
    {
        get
        {
            return _decrease;
        }
        set
        {
            SetProperty(ref _decrease, value, "Decrease");
        }
    }

    /// <summary>
    /// SettingType is a string, yet the validator passes the numbers 1 and 50 to Generic for it,
    /// the same pair it uses for other text fields such as ProductValidator's Code.
    /// </summary>
    string _settingType;
    public string SettingType
    {
        get
        {
            return _settingType;
        }
        set
        {
            SetProperty(ref _settingType, value, "SettingType");
        }
    }
}
