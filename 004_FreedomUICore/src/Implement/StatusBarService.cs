using Freedom.UICore.Interface;
using Freedom.UICore.Models;

namespace Freedom.UICore.Implement
{
    /// <summary>
    /// Holds the status bar's callbacks; they do nothing until the status bar's view model sets
    /// them.
    /// </summary>
    public class StatusBarService : IStatusBarService
    {
        public Action<string?> DisplayUserName { get; set; } = _ => { };

        public Action<string?> DisplayCompanyName { get; set; } = _ => { };

        public Action<string?> DisplayShopName { get; set; } = _ => { };

        public Action<string?> DisplayBoxName { get; set; } = _ => { };

        public Action<string?> DisplayEmployee { get; set; } = _ => { };

        public Action<string?> DisplayMoney { get; set; } = _ => { };

        public Action<StatusBarItem> DisplayAll { get; set; } = _ => { };
    }
}
