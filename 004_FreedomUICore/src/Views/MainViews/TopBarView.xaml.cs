/*
 * Code-behind for the top bar; the constructor only loads markup that binds to the view model
 * and declares no handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.MainViews
{
    /// <summary>
    /// Interaction logic for TopBarView.xaml
    /// </summary>
    public partial class TopBarView : UserControl
    {
        public TopBarView()
        {
            InitializeComponent();
        }
    }
}
