using Freedom.Frontend.Models.SqliteModels;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Core.CoreInterface;

/// <summary>
/// The session of the running program: the token, the company, shop, box, employee, currency, user
/// and their settings as the login loaded them, and the POS setting from the local store.
/// </summary>
public interface IVariableService
{
    string? Token { get; set; }
    /// <summary>Page size of the list requests (the limit segment of their paths).</summary>
    int LimitItem { get; }
    /// <summary>The program's local data folder.</summary>
    string BaseAppPath { get; }
    CompanyRTO CompanyRTO { get; set; }
    ShopRTO ShopRTO { get; set; }
    BoxRTO BoxRTO { get; set; }
    EmployeeRTO EmployeeRTO { get; set; }
    UserRTO UserRTO { get; set; }
    UserSettingRTO UserSettingRTO { get; set; }
    ShopRuleRTO ShopRuleRTO { get; set; }
    MoneyRTO MoneyRTO { get; }
    SaleSettingRTO SaleSettingRTO { get; }
    PosSetting PosSetting { get; }
    void SetMoney(MoneyRTO moneyRTO);
    void SetSaleSettingRto(SaleSettingRTO saleSettingRTO);
    /// <summary>Reads the POS setting again from the local store.</summary>
    void ReloadPosSetting();
}
