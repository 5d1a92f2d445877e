/*
 * Enum helpers: the text a value shows in a list.
 */
using System.ComponentModel;
using System.Reflection;

namespace Freedom.Utility;

public static class EnumHelper
{
    /// <summary>
    /// The value's [Description] text, or its name when it has none.
    /// </summary>
    public static string GetEnumDescription(Enum value)
    {
        FieldInfo? field = value.GetType().GetField(value.ToString());
        DescriptionAttribute? attribute = field?.GetCustomAttribute<DescriptionAttribute>();
        return attribute?.Description ?? value.ToString();
    }
}
