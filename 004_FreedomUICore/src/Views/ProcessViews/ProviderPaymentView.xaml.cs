/*
 * Code-behind for the supplier payment screen that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Lógica de interacción para ProviderPaymentView.xaml
    /// </summary>
    public partial class ProviderPaymentView : UserControl
    {
        public ProviderPaymentView()
        {
            // Loads the markup, whose root element is named _purchaseWithholdingTaxView.
            InitializeComponent();
        }
    }
}
