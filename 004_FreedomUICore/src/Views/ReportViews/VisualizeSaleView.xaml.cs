using System.Windows.Controls;

namespace Freedom.UICore.Views.ReportViews
{
    /// <summary>
    /// Interaction logic for VisualizeSaleView.xaml
    /// </summary>
    public partial class VisualizeSaleView : UserControl
    {
        public VisualizeSaleView()
        {
            InitializeComponent();
        }
    }
}
