/*
 * CostPriceBind: holds TenantId, MoneyId, CostValue, Id, ProductId as a bindable object for the
 * screens.
 */
using Freedom.Utility.Bindable;

namespace Freedom.Frontend.Models.Bindable;

/// <summary>
/// Marked serializable, so formatter-based serialization stores the five private fields as they
/// are.
/// </summary>
[System.Serializable]
public class CostPriceBind : BindableBase
{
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
    /// Decimal keeps base-ten amounts exact, so 0.1 plus 0.2 is exactly 0.3 here, unlike with
    /// double.
    /// </summary>
    decimal _costValue;
    public decimal CostValue
    {
        get
        {
            return _costValue;
        }
        set
        {
            // There is no range check, so a negative or zero cost is stored as given.
            SetProperty(ref _costValue, value, "CostValue");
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
    /// TenantId, MoneyId and ProductId are plain numbers that read 0 until set. Nothing here checks
    /// that they refer to anything.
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
}
