/*
 * Code-behind for the purchase report view; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ReportViews
{
    /// <summary>
    /// Interaction logic for VisualizePurchaseView.xaml
    /// </summary>
    public partial class VisualizePurchaseView : UserControl
    {
        public VisualizePurchaseView()
        {
            InitializeComponent();
        }
    }
}
