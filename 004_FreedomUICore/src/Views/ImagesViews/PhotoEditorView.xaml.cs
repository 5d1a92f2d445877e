using System.Windows.Controls;

namespace Freedom.UICore.Views.ImagesViews
{
    /// <summary>
    /// Interaction logic for PhotoEditorView.xaml
    /// </summary>
    public partial class PhotoEditorView : UserControl
    {
        public PhotoEditorView()
        {
            InitializeComponent();
        }
    }
}
