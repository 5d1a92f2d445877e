/*
 * Code-behind for the employee search panel; all of its content is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for EmployeeSearchView.xaml
    /// </summary>
    public partial class EmployeeSearchView : UserControl
    {
        public EmployeeSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
