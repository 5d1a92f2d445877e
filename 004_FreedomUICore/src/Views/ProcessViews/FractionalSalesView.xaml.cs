/*
 * Code-behind for the fractional sales screen; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for FractionalSalesView.xaml
    /// </summary>
    public partial class FractionalSalesView : UserControl
    {
        public FractionalSalesView()
        {
            InitializeComponent();
        }
    }
}
