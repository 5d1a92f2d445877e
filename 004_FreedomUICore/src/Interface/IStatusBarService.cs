using Freedom.UICore.Models;

namespace Freedom.UICore.Interface;

/// <summary>
/// The status bar's fields; the status bar's view model sets each callback, other code calls them.
/// </summary>
public interface IStatusBarService
{
    Action<string?> DisplayUserName { get; set; }

    Action<string?> DisplayCompanyName { get; set; }

    Action<string?> DisplayShopName { get; set; }

    Action<string?> DisplayBoxName { get; set; }

    Action<string?> DisplayEmployee { get; set; }

    Action<string?> DisplayMoney { get; set; }

    Action<StatusBarItem> DisplayAll { get; set; }
}
