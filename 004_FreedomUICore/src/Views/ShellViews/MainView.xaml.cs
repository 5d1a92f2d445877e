/*
 * Builds the shell layout by resolving five navigation services from the application's service
 * provider, binding each to one of this view's content controls and showing a first view in it:
 * sidebar, navigation menu, top bar, HomeView in the main area, and status bar.
 */
using Freedom.UICore.Interface;
using Freedom.UICore.Views.MainViews;
using Microsoft.Extensions.DependencyInjection;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ShellViews
{
    /// <summary>
    /// Interaction logic for MainView.xaml
    /// </summary>
    public partial class MainView : UserControl
    {
        /// <summary>
        /// All five fields are nullable but assigned in the constructor.
        /// </summary>
        private ISidebarNavigationService? _sidebarNavigationService;
        private IMenuNavigationService? _menuNavigationService;
        private INavigationService? _navigationService;
        private IStatusNavigateService? _statusNavigateService;
        private ITopBarNavigateService? _topBarNavigateService;

        public MainView()
        {
            // Must run first, because the named content controls passed to SetContentControl are
            // created by this XAML load and are null before it.
            InitializeComponent();

            // GetRequiredService throws if the service is not registered, so any missing
            // registration makes construction of this view fail.
            _sidebarNavigationService = AppEssential.ServiceProvider.GetRequiredService<ISidebarNavigationService>();
            _sidebarNavigationService.SetContentControl(SidebarContentControl).Navigate<SidebarView>();

            _menuNavigationService = AppEssential.ServiceProvider.GetRequiredService<IMenuNavigationService>();
            _menuNavigationService.SetContentControl(NavigationMenuContentControl).Navigate<NavigationMenuView>();

            _topBarNavigateService = AppEssential.ServiceProvider.GetRequiredService<ITopBarNavigateService>();
            _topBarNavigateService.SetContentControl(TopBarContentControl).Navigate<TopBarView>();

            _navigationService = AppEssential.ServiceProvider.GetRequiredService<INavigationService>();
            _navigationService.SetContentControl(MainViewsContentControl).Navigate<HomeView>();

            _statusNavigateService = AppEssential.ServiceProvider.GetRequiredService<IStatusNavigateService>();
            _statusNavigateService.SetContentControl(StatusBarContentControl).Navigate<StatusBarView>();
        }
    }
}
