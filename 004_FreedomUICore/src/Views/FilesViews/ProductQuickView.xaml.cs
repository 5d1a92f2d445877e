using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for ProductQuickView.xaml
    /// </summary>
    public partial class ProductQuickView : UserControl
    {
        public ProductQuickView()
        {
            InitializeComponent();
        }
    }
}
