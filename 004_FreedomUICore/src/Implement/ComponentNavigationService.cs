/*
 * Navigation that finds its region by name: SetContentControlName searches the main window for a
 * ContentControl of that name and makes it the region for later Navigate calls.
 */
using Freedom.UICore.Interface;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Implement
{
    public class ComponentNavigationService : NavigationService, IComponentNavigationService
    {
        public ComponentNavigationService(IServiceProvider serviceProvider) : base(serviceProvider)
        {
        }

        public INavigationService SetContentControlName(string contentControlName)
        {
            return SetContentControl((ContentControl)UIChildFinder.FindChild(Application.Current.MainWindow, contentControlName, typeof(ContentControl)));
        }
    }
}
