/*
 * Code-behind for the pre-sale follow-up panel, whose markup holds the list view _lstSales and
 * no event handlers.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.InfoBarViews
{
    /// <summary>
    /// Interaction logic for FollowPreSaleView.xaml
    /// </summary>
    public partial class FollowPreSaleView : UserControl
    {
        public FollowPreSaleView()
        {
            InitializeComponent();
        }
    }
}
