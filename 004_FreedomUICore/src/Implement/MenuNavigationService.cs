/*
 * A separate type, so the menu region resolves its own instance and views.
 */
using Freedom.UICore.Interface;

namespace Freedom.UICore.Implement
{
    public class MenuNavigationService : NavigationService, IMenuNavigationService
    {
        public MenuNavigationService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
