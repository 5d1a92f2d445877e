/*
 * Code-behind for the authorizing officer search panel; the constructor only loads its XAML
 * markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for AuthorizingOfficerSearchView.xaml
    /// </summary>
    public partial class AuthorizingOfficerSearchView : UserControl
    {
        public AuthorizingOfficerSearchView()
        {
            InitializeComponent();
        }
    }
}
