using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for BrandSearchView.xaml
    /// </summary>
    public partial class BrandSearchView : UserControl
    {
        public BrandSearchView()
        {
            InitializeComponent();
        }
    }
}
