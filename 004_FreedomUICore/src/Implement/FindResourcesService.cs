/*
 * Gives view models the backend timeout in milliseconds and application resources by key;
 * FindResource throws on a missing key, and the cast throws on another type.
 */
using Freedom.UICore.Interface;
using System.Windows;

namespace Freedom.UICore.Implement
{
    public class FindResourcesService : IFindResourcesService
    {
        // Requests to the backend are cancelled after 30 seconds.
        private const int CancelTokenAfter = 30000;

        public int GetCancelTokenAfter()
        {
            return CancelTokenAfter;
        }

        public T Get<T>(string resourceKey)
        {
            return (T)Application.Current.FindResource(resourceKey);
        }
    }
}
