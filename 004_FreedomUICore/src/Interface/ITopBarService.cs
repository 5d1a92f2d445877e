using Freedom.UICore.Models;

namespace Freedom.UICore.Interface;

public interface ITopBarService
{
    /// <summary>
    /// Shows the page's title in the top bar.
    /// </summary>
    void SetPageTitle(PageTitle pageTitle);
}
