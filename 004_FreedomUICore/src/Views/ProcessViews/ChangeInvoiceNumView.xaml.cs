/*
 * Code-behind for the invoice number change screen; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for ChangeInvoiceNumView.xaml
    /// </summary>
    public partial class ChangeInvoiceNumView : UserControl
    {
        public ChangeInvoiceNumView()
        {
            InitializeComponent();
        }
    }
}
