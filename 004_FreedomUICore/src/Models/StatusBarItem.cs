/*
 * Holds six text labels for the status bar; each starts as an empty string and raises a change
 * notification through SetProperty only when a new value differs from the current one, so bindings
 * refresh just for real changes.
 */
using CommunityToolkit.Mvvm.ComponentModel;

namespace Freedom.UICore.Models;

/// <summary>
/// The session's user, company, shop, box, employee and currency shown in the status bar.
/// </summary>
public class StatusBarItem : ObservableObject
{
    /// <summary>
    /// Empty defaults keep each bound label non-null until a value is set.
    /// </summary>
    private string _userEmail = string.Empty;
    private string _companyName = string.Empty;
    private string _shopName = string.Empty;
    private string _boxName = string.Empty;
    private string _employeeName = string.Empty;
    private string _moneyName = string.Empty;

    public string UserEmail
    {
        get => _userEmail;
        set => SetProperty(ref _userEmail, value);
    }

    public string CompanyName
    {
        get => _companyName;
        set => SetProperty(ref _companyName, value);
    }

    public string ShopName
    {
        get => _shopName;
        set => SetProperty(ref _shopName, value);
    }

    public string BoxName
    {
        get => _boxName;
        set => SetProperty(ref _boxName, value);
    }

    public string EmployeeName
    {
        get => _employeeName;
        set => SetProperty(ref _employeeName, value);
    }

    public string MoneyName
    {
        get => _moneyName;
        set => SetProperty(ref _moneyName, value);
    }
}
