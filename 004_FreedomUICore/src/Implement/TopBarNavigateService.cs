/*
 * A separate type, so the top bar region resolves its own instance and views.
 */
using Freedom.UICore.Interface;

namespace Freedom.UICore.Implement
{
    public class TopBarNavigateService : NavigationService, ITopBarNavigateService
    {
        public TopBarNavigateService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
