using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for SubGroupView.xaml
    /// </summary>
    public partial class SubGroupView : UserControl
    {
        public SubGroupView()
        {
            InitializeComponent();
        }
    }
}
