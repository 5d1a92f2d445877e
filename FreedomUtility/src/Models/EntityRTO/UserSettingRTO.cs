/*
 * The logged-in user's sale permissions.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class UserSettingRTO
{
    public bool CanSellBelowPrice { get; set; }
}
