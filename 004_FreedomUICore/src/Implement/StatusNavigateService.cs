/*
 * A separate type, so the status bar region resolves its own instance and views.
 */
using Freedom.UICore.Interface;

namespace Freedom.UICore.Implement
{
    public class StatusNavigateService : NavigationService, IStatusNavigateService
    {
        public StatusNavigateService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }
    }
}
