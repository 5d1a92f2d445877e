namespace Freedom.UICore.Models;

/// <summary>
/// A kind of stock change (increment or decrement), for a selection list.
/// </summary>
public class SettingType
{
    public int Id { get; set; }

    public string Name { get; set; } = string.Empty;
}
