using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for ApplyView.xaml
    /// </summary>
    public partial class ApplyView : UserControl
    {
        public ApplyView()
        {
            InitializeComponent();
        }
    }
}
