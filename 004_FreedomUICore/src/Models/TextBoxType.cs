namespace Freedom.UICore.Models;

/// <summary>
/// Names of text boxes that screens share, used with nameof to focus them.
/// </summary>
public enum TextBoxType
{
    searchTextbox
}
