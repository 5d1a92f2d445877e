/*
 * Code-behind for the currency search panel; all of its content is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for MoneySearchView.xaml
    /// </summary>
    public partial class MoneySearchView : UserControl
    {
        public MoneySearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
