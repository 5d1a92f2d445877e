/*
 * Code-behind for the group search panel; all of its content is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for GroupSearchView.xaml
    /// </summary>
    public partial class GroupSearchView : UserControl
    {
        public GroupSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
