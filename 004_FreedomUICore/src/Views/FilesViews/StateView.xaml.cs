using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for StateView.xaml
    /// </summary>
    public partial class StateView : UserControl
    {
        public StateView()
        {
            InitializeComponent();
        }
    }
}
