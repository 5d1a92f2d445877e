/*
 * Code-behind for the supplier loans screen that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Lógica de interacción para ProviderLoansView.xaml
    /// </summary>
    public partial class ProviderLoansView : UserControl
    {
        public ProviderLoansView()
        {
            // Creates the control's content from its markup, which is an empty grid.
            InitializeComponent();
        }
    }
}
