using Freedom.UICore.ViewModels.ShellViews;
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ShellViews;

/// <summary>
/// Interaction logic for LoginView.xaml. A PasswordBox does not bind its password, so the view
/// copies it from the form when shown and back to it on each change.
/// </summary>
public partial class LoginView : UserControl
{
    public LoginView()
    {
        InitializeComponent();
    }

    private void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
        txtPassword.Password = ((LoginViewModel)DataContext).LoginHistoryBind.Password;
    }

    private void txtPassword_PasswordChanged(object sender, RoutedEventArgs e)
    {
        ((LoginViewModel)DataContext).LoginHistoryBind.Password = txtPassword.Password;
    }
}
