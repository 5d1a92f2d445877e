/*
 * Code-behind for a WPF user control that shows the customer account search panel; its layout and
 * elements come from the matching XAML markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for CustomerAccountSearchView.xaml
    /// </summary>
    public partial class CustomerAccountSearchView : UserControl
    {
        public CustomerAccountSearchView()
        {
            // Builds the control's element tree from that markup, so named elements exist only
            // after this call.
            InitializeComponent();
        }

        private void _lstCustomers_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Enter)
            {
                // Enter picks the highlighted account, as its row's select button does.
                ((CustomerAccountSearchViewModel)DataContext).SelectCommand.Execute(_lstCustomers.SelectedItem);
            }

        }
    }
}
