namespace Freedom.UICore.Models;

/// <summary>
/// An enum value and its description, for a selection list.
/// </summary>
public class EnumItemBind
{
    public EnumItemBind()
    {
    }

    public EnumItemBind(int id, string description)
    {
        Id = id;
        Description = description;
    }

    public int Id { get; set; }

    public string Description { get; set; } = string.Empty;
}
