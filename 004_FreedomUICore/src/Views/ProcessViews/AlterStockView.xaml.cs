using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for AlterStockView.xaml
    /// </summary>
    public partial class AlterStockView : UserControl
    {
        public AlterStockView()
        {
            InitializeComponent();
        }
    }
}
