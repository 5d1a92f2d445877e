/*
 * Code-behind for the till settings screen; the constructor only loads its markup, which binds
 * to the view model and has no event handlers.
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
