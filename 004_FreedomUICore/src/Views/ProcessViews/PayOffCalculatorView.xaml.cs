/*
 * Code-behind for the payoff calculator screen; its only work is loading the XAML layout.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Lógica de interacción para PayOffCalculatorView.xaml
    /// </summary>
    public partial class PayOffCalculatorView : UserControl
    {
        public PayOffCalculatorView()
        {
            // Builds the grid and the txtDelivery text box from the markup.
            InitializeComponent();
        }
    }
}
