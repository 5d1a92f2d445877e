/*
 * Code-behind for the sidebar, whose markup holds a single list box, ListboxSidebar, and no event
 * handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.MainViews
{
    /// <summary>
    /// Interaction logic for SidebarView.xaml
    /// </summary>
    public partial class SidebarView : UserControl
    {
        public SidebarView()
        {
            InitializeComponent();
        }
    }
}
