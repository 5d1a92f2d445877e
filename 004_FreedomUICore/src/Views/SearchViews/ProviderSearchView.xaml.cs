/*
 * Code-behind for the provider search panel; all of its content is declared in the matching XAML
 * markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for ProviderSearchView.xaml
    /// </summary>
    public partial class ProviderSearchView : UserControl
    {
        public ProviderSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
