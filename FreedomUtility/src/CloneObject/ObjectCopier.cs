/*
 * Copies a record so that edits to the copy leave the original as it was.
 */
using System.Text.Json;

namespace Freedom.Utility.CloneObject;

public static class ObjectCopier
{
    /// <summary>
    /// A deep copy of the object, made by writing it to JSON and reading it back: public
    /// properties are copied, nested objects and lists included.
    /// </summary>
    public static T CloneJson<T>(this T source)
    {
        if (source is null)
        {
            return default!;
        }

        return JsonSerializer.Deserialize<T>(JsonSerializer.Serialize(source))!;
    }
}
