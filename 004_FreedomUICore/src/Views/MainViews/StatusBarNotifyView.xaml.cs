/*
 * Code-behind for the status bar notification area; the constructor only loads markup that
 * declares no child controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.MainViews
{
    /// <summary>
    /// Interaction logic for StatusBarNotifyView.xaml
    /// </summary>
    public partial class StatusBarNotifyView : UserControl
    {
        public StatusBarNotifyView()
        {
            InitializeComponent();
        }
    }
}
