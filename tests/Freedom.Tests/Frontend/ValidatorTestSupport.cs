using System.Globalization;

namespace Freedom.Tests.Frontend;

/// <summary>Sets a property by name from an InlineData value (numbers as double, Guids as text, null as the type's empty value).</summary>
internal static class ValidatorTestSupport
{
    public static void Set(object target, string property, object? value)
    {
        var info = target.GetType().GetProperty(property)!;
        var type = Nullable.GetUnderlyingType(info.PropertyType) ?? info.PropertyType;
        object? converted = value switch
        {
            null => info.PropertyType.IsValueType && Nullable.GetUnderlyingType(info.PropertyType) is null
                ? Activator.CreateInstance(info.PropertyType)
                : null,
            string text when type == typeof(Guid) => Guid.Parse(text),
            string text when type == typeof(string) => text,
            _ => Convert.ChangeType(value, type, CultureInfo.InvariantCulture),
        };
        info.SetValue(target, converted);
    }
}
