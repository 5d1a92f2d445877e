using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for CountrySearchView.xaml
    /// </summary>
    public partial class CountrySearchView : UserControl
    {
        public CountrySearchView()
        {
            InitializeComponent();
        }
    }
}
