/*
 * A separate type, so the sidebar region resolves its own instance and views.
 */
using Freedom.UICore.Interface;

namespace Freedom.UICore.Implement
{
    public class SidebarNavigationService : NavigationService, ISidebarNavigationService
    {
        public SidebarNavigationService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
