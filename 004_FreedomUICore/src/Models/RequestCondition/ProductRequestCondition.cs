namespace Freedom.UICore.Models.RequestCondition;

/// <summary>
/// How a product search opened by another screen behaves.
/// </summary>
public class ProductRequestCondition
{
    public bool CheckMoneyBeforeEnter { get; set; }

    public bool CheckStockBeforeEnter { get; set; }

    public bool GoBackOnSelect { get; set; }

    public int MoneyId { get; set; }
}
