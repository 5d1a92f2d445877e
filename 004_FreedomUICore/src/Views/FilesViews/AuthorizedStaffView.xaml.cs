using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for AuthorizedStaffView.xaml
    /// </summary>
    public partial class AuthorizedStaffView : UserControl
    {
        public AuthorizedStaffView()
        {
            InitializeComponent();
        }
    }
}
