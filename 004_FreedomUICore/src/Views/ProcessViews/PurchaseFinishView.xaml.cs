/*
 * Code-behind for the purchase closing screen that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Lógica de interacción para PurchaseFinishView.xaml
    /// </summary>
    public partial class PurchaseFinishView : UserControl
    {
        public PurchaseFinishView()
        {
            // Builds the grid and the txtDelivery text box from the markup.
            InitializeComponent();
        }
    }
}
