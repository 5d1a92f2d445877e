/*
 * Code-behind for the authorizing officer screen; its constructor only loads the matching XAML
 * markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for AuthorizingOfficerView.xaml
    /// </summary>
    public partial class AuthorizingOfficerView : UserControl
    {
        public AuthorizingOfficerView()
        {
            InitializeComponent();
        }
    }
}
