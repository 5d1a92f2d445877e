using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for ApplySearchView.xaml
    /// </summary>
    public partial class ApplySearchView : UserControl
    {
        public ApplySearchView()
        {
            InitializeComponent();
        }
    }
}
