namespace Freedom.UICore.Enums;

/// <summary>
/// Sidebar groups; the member names are the lower-case keys of the sidebar items.
/// </summary>
public enum SidebarTypeEnum
{
    menu,
    home,
    files,
    process,
    administration,
    reports,
    banks,
    production,
    employees,
    services,
    users,
    settings,
    webUI
}
