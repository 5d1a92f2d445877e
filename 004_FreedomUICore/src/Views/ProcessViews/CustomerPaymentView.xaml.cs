/*
 * Code-behind for the customer payment screen; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for CustomerPaymentView.xaml
    /// </summary>
    public partial class CustomerPaymentView : UserControl
    {
        public CustomerPaymentView()
        {
            InitializeComponent();
        }
    }
}
