using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for GroupView.xaml
    /// </summary>
    public partial class GroupView : UserControl
    {
        public GroupView()
        {
            InitializeComponent();
        }
    }
}
