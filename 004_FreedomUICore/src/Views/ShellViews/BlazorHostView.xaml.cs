using Freedom.UICore.Interface;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ShellViews;

/// <summary>
/// Interaction logic for BlazorHostView.xaml: shows the web UI of the backend the session signed in
/// to, in place of the main view, until the back button returns to it.
/// </summary>
public partial class BlazorHostView : UserControl
{
    private readonly IShellNavigationService _shellNavigationService;

    public BlazorHostView(IApiService apiService, IShellNavigationService shellNavigationService)
    {
        InitializeComponent();
        _shellNavigationService = shellNavigationService;
        webView.Source = new Uri(apiService.BaseAddress);
    }

    private void GoBack_Click(object sender, RoutedEventArgs e)
    {
        _shellNavigationService.Navigate<MainView>();
    }
}
