/*
 * Code-behind for the sale-finishing screen, whose markup holds the amount text box, txtAmount,
 * and no event handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for SaleFinishView.xaml
    /// </summary>
    public partial class SaleFinishView : UserControl
    {
        public SaleFinishView()
        {
            InitializeComponent();
        }

    }
}
