using System.Windows.Controls;

namespace Freedom.UICore.Views.InfoBarViews
{
    /// <summary>
    /// Interaction logic for SalePrintMenuView.xaml
    /// </summary>
    public partial class SalePrintMenuView : UserControl
    {
        public SalePrintMenuView()
        {
            InitializeComponent();
        }
    }
}
