using Freedom.Utility.Models.EntityRTO;

namespace Freedom.UICore.ViewModels.ShellViews;

/// <summary>
/// The backend's answer to a sign-in: the session's bearer token and what the variable service
/// keeps of the session.
/// </summary>
public class LoginResponse
{
    public string Token { get; set; }
    public CompanyRTO CompanyRTO { get; set; }
    public ShopRTO ShopRTO { get; set; }
    public BoxRTO BoxRTO { get; set; }
    public EmployeeRTO EmployeeRTO { get; set; }
    public MoneyRTO MoneyRTO { get; set; }
    public UserRTO UserRTO { get; set; }
    public UserSettingRTO UserSettingRTO { get; set; }
    public ShopRuleRTO ShopRuleRTO { get; set; }
}
