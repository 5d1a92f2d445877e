using System.Windows.Controls;

namespace Freedom.UICore.Views.InfoBarViews
{
    /// <summary>
    /// Interaction logic for FollowSalesView.xaml
    /// </summary>
    public partial class FollowSalesView : UserControl
    {
        public FollowSalesView()
        {
            InitializeComponent();
        }
    }
}
