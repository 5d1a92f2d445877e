/*
 * Code-behind for the priority search panel; all of its content is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for PrioritySearchView.xaml
    /// </summary>
    public partial class PrioritySearchView : UserControl
    {
        public PrioritySearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
