using System.Windows.Controls;

namespace Freedom.UICore.Views.ImagesViews
{
    /// <summary>
    /// Interaction logic for ProductGalleryView.xaml
    /// </summary>
    public partial class ProductGalleryView : UserControl
    {
        public ProductGalleryView()
        {
            InitializeComponent();
        }
    }
}
