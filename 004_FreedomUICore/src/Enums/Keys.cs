namespace Freedom.UICore.Enums;

/// <summary>
/// Shortcut keys the keys service routes to the active view model.
/// </summary>
public enum Keys
{
    Esc,
    F1,
    F2,
    F3,
    F4,
    F5,
    F6,
    F7,
    F8,
    F9,
    F10,
    F11,
    F12,
    Alt_A,
    Alt_B,
    Alt_C,
    Alt_D,
    Alt_Add,
    Alt_LeftArrow,
    Ctrl_L
}
