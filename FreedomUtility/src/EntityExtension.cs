/*
 * Clears an edited record so that its form shows empty again.
 */
namespace Freedom.Utility;

public static class EntityExtension
{
    /// <summary>
    /// Puts every public property that can be written back to the value a newly built record of
    /// the same type has, through its setter, so that bound controls are told of the change.
    /// </summary>
    public static void ResetEntity<T>(this T entity) where T : class
    {
        object fresh = Activator.CreateInstance(entity.GetType())!;
        foreach (var property in entity.GetType().GetProperties())
        {
            if (property.CanWrite && property.CanRead && property.GetIndexParameters().Length == 0)
            {
                property.SetValue(entity, property.GetValue(fresh));
            }
        }
    }
}
