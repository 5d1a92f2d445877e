/*
 * Code-behind for the customer payment report view; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ReportViews
{
    /// <summary>
    /// Interaction logic for VisualizeCustomerPaymentView.xaml
    /// </summary>
    public partial class VisualizeCustomerPaymentView : UserControl
    {
        public VisualizeCustomerPaymentView()
        {
            InitializeComponent();
        }
    }
}
