/*
 * Holds the values shared across screens: the session token and entities copied from the login
 * response, the chosen money and sale setting, and the POS setting read from the local repository.
 * The constructor loads the POS setting, so it is set as soon as the service exists.
 */
using Freedom.Core.CoreInterface;
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.Models.SqliteModels;
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Core.CoreImplement;

public class VariableService : IVariableService
{
    private readonly IPostSettingRepository _postSettingRepository;

    /// <summary>Decimal places of the currency last chosen on a screen.</summary>
    public static int DecimalPlace { get; set; }

    public VariableService(IPostSettingRepository postSettingRepository)
    {
        _postSettingRepository = postSettingRepository;
        ReloadPosSetting();
    }

    public string? Token { get; set; }
    /// <summary>
    /// Defaults to 50 until something changes it.
    /// </summary>
    public int LimitItem { get; set; } = 50;
    /// <summary>
    /// A "Freedom" folder under the user's local application data.
    /// </summary>
    public string BaseAppPath { get; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Freedom");
    public CompanyRTO CompanyRTO { get; set; }
    public ShopRTO ShopRTO { get; set; }
    public BoxRTO BoxRTO { get; set; }
    public EmployeeRTO EmployeeRTO { get; set; }
    public UserRTO UserRTO { get; set; }
    public UserSettingRTO UserSettingRTO { get; set; }
    public ShopRuleRTO ShopRuleRTO { get; set; }
    /// <summary>
    /// The private setters leave SetMoney and SetSaleSettingRto as the only way to change these two
    /// from outside.
    /// </summary>
    public MoneyRTO MoneyRTO { get; private set; }
    public SaleSettingRTO SaleSettingRTO { get; private set; }
    public PosSetting PosSetting { get; private set; }

    public void SetMoney(MoneyRTO moneyRTO) => MoneyRTO = moneyRTO;

    public void SetSaleSettingRto(SaleSettingRTO saleSettingRTO) => SaleSettingRTO = saleSettingRTO;

    /// <summary>
    /// With nothing stored yet the setting is an empty one, whose zero print-format ids the screens
    /// report as "not set".
    /// </summary>
    public void ReloadPosSetting() => PosSetting = _postSettingRepository.GetFirstOrDefault() ?? new PosSetting();
}
