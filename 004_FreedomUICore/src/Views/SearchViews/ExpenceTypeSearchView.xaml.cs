/*
 * Code-behind for the expense type search panel; all of its content is declared in the matching
 * XAML markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for ExpenceTypeSearchView.xaml
    /// </summary>
    public partial class ExpenceTypeSearchView : UserControl
    {
        public ExpenceTypeSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
