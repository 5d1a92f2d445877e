/*
 * Code-behind for the customer search panel; all of its content is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for CustomerSearchView.xaml
    /// </summary>
    public partial class CustomerSearchView : UserControl
    {
        public CustomerSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
