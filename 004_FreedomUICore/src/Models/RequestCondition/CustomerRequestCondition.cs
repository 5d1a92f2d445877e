namespace Freedom.UICore.Models.RequestCondition;

/// <summary>
/// How a customer search opened by another screen behaves.
/// </summary>
public class CustomerRequestCondition
{
    public bool GoBackOnSelect { get; set; }

    public bool IsRequest { get; set; }

    public int MoneyId { get; set; }
}
