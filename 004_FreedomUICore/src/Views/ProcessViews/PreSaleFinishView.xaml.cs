/*
 * Code-behind for the pre-sale closing screen that only loads its XAML layout.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Lógica de interacción para PreSaleFinishView.xaml
    /// </summary>
    public partial class PreSaleFinishView : UserControl
    {
        public PreSaleFinishView()
        {
            // Creates the control's content from its markup.
            InitializeComponent();
        }
    }
}
