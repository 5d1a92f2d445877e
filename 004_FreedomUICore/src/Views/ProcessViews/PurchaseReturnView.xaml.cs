/*
 * Code-behind for the purchase return screen that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Lógica de interacción para PurchaseReturnView.xaml
    /// </summary>
    public partial class PurchaseReturnView : UserControl
    {
        public PurchaseReturnView()
        {
            // Creates the control's content from its markup, which is an empty grid.
            InitializeComponent();
        }
    }
}
