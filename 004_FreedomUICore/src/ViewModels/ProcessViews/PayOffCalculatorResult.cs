using Freedom.Frontend.Models.AllPurpose;

namespace Freedom.UICore.ViewModels.ProcessViews;

/// <summary>
/// What the credit calculator hands back to the sale or purchase screen: the instalment schedule
/// and the ids of the authorized staff and the authorizing officer (0 when not chosen).
/// </summary>
public class PayOffCalculatorResult
{
    public int AuthorizedStafId { get; set; }

    public int AuthorizingOfficerId { get; set; }

    public List<PaymentSchedule> PaymentSchedules { get; set; }
}
