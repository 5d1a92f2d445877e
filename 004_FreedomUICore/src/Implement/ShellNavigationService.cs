/*
 * A separate type, so the window's content area resolves its own instance and views.
 */
using Freedom.UICore.Interface;

namespace Freedom.UICore.Implement
{
    public class ShellNavigationService : NavigationService, IShellNavigationService
    {
        public ShellNavigationService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
