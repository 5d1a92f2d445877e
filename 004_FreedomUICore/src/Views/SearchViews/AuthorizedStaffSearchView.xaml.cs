/*
 * Code-behind for the authorized staff search panel; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for AuthorizedStaffSearchView.xaml
    /// </summary>
    public partial class AuthorizedStaffSearchView : UserControl
    {
        public AuthorizedStaffSearchView()
        {
            InitializeComponent();
        }
    }
}
