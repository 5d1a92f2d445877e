using System.Windows.Controls;

namespace Freedom.UICore.Views.InfoBarViews
{
    /// <summary>
    /// Interaction logic for SaleSettingView.xaml
    /// </summary>
    public partial class SaleSettingView : UserControl
    {
        public SaleSettingView()
        {
            InitializeComponent();
        }
    }
}
