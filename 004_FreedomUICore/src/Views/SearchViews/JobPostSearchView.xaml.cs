/*
 * Code-behind for the job post search panel; its whole layout is declared in the matching XAML
 * markup.
 */
using Freedom.UICore.ViewModels.SearchViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for JobPostSearchView.xaml
    /// </summary>
    public partial class JobPostSearchView : UserControl
    {
        public JobPostSearchView()
        {
            // Loads that markup; without this call the control would stay empty.
            InitializeComponent();
        }
    }
}
