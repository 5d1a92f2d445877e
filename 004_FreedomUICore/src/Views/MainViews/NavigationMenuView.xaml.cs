/*
 * Code-behind for the navigation menu, whose markup holds one list box, _lstMenu; the constructor
 * only loads that markup.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.MainViews
{
    /// <summary>
    /// Interaction logic for NavigationMenuView.xaml
    /// </summary>
    public partial class NavigationMenuView : UserControl
    {
        public NavigationMenuView()
        {
            InitializeComponent();
        }
    }
}
