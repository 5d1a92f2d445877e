using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.UICore.ViewModels.ShellViews;

/// <summary>
/// The backend's answer to a sign-in: the session's bearer token and what the variable service
/// keeps of the session. The company and shop arrive as their Dto forms (with RUC and address),
/// which the screens and the debt summary cast them to.
/// </summary>
public class LoginResponse
{
    public string Token { get; set; }
    public CompanyDto CompanyRTO { get; set; }
    public ShopDto ShopRTO { get; set; }
    public BoxRTO BoxRTO { get; set; }
    public EmployeeRTO EmployeeRTO { get; set; }
    public MoneyRTO MoneyRTO { get; set; }
    public UserRTO UserRTO { get; set; }
    public UserSettingRTO UserSettingRTO { get; set; }
    public ShopRuleRTO ShopRuleRTO { get; set; }
}
