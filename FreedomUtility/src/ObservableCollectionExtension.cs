/*
 * List helpers for the collections the screens bind: add many items at once and remove the items
 * that match a condition.
 */
using System.Collections.ObjectModel;

namespace Freedom.Utility;

public static class ObservableCollectionExtension
{
    /// <summary>
    /// Adds the items at the end, in their order.
    /// </summary>
    public static void AddRange<T>(this ObservableCollection<T> collection, IEnumerable<T> items)
    {
        foreach (T item in items)
        {
            collection.Add(item);
        }
    }

    /// <summary>
    /// Removes every item for which the condition holds.
    /// </summary>
    public static void RemoveAll<T>(this ObservableCollection<T> collection, Func<T, bool> condition)
    {
        foreach (T item in collection.Where(condition).ToList())
        {
            collection.Remove(item);
        }
    }
}
