using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for ReasonReturnView.xaml
    /// </summary>
    public partial class ReasonReturnView : UserControl
    {
        public ReasonReturnView()
        {
            InitializeComponent();
        }
    }
}
