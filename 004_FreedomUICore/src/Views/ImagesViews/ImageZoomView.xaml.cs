using System.Windows.Controls;

namespace Freedom.UICore.Views.ImagesViews
{
    /// <summary>
    /// Interaction logic for ImageZoomView.xaml
    /// </summary>
    public partial class ImageZoomView : UserControl
    {
        public ImageZoomView()
        {
            InitializeComponent();
        }
    }
}
