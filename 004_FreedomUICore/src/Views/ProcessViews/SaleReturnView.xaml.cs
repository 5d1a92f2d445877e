/*
 * Code-behind for the sale return screen; the constructor only loads markup that declares no child
 * controls.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for SaleReturnView.xaml
    /// </summary>
    public partial class SaleReturnView : UserControl
    {
        public SaleReturnView()
        {
            InitializeComponent();
        }
    }
}
