/*
 * Code-behind for the till settings screen; the constructor only loads markup that declares no
 * child controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.MainViews
{
    /// <summary>
    /// Interaction logic for PosSettingView.xaml
    /// </summary>
    public partial class PosSettingView : UserControl
    {
        public PosSettingView()
        {
            InitializeComponent();
        }

    }
}
