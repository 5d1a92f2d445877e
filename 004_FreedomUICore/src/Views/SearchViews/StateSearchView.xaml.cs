using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for StateSearchView.xaml
    /// </summary>
    public partial class StateSearchView : UserControl
    {
        public StateSearchView()
        {
            InitializeComponent();
        }
    }
}
