/*
 * Code-behind for the purchase withholding tax screen that loads its XAML layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    public partial class PurchaseWithholdingTaxView : UserControl
    {
        public PurchaseWithholdingTaxView()
        {
            // Builds the grid and the txtInvoice text box from the markup.
            InitializeComponent();
        }
        private void ButtonPlus_Click()
        {

        }
    }
}
