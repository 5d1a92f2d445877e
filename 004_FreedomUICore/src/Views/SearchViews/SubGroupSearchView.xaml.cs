using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for SubGroupSearchView.xaml
    /// </summary>
    public partial class SubGroupSearchView : UserControl
    {
        public SubGroupSearchView()
        {
            InitializeComponent();
        }
    }
}
