/*
 * Code-behind for the job sector search panel; its whole layout is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for JobSectorSearchView.xaml
    /// </summary>
    public partial class JobSectorSearchView : UserControl
    {
        public JobSectorSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
