using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for WayAdminSearchView.xaml
    /// </summary>
    public partial class WayAdminSearchView : UserControl
    {
        public WayAdminSearchView()
        {
            InitializeComponent();
        }
    }
}
