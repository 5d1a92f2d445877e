/*
 * Code-behind for the drug search panel; everything it displays is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for DrugSearchView.xaml
    /// </summary>
    public partial class DrugSearchView : UserControl
    {
        public DrugSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
