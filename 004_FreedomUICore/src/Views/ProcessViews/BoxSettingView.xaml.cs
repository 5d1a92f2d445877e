using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for BoxSettingView.xaml
    /// </summary>
    public partial class BoxSettingView : UserControl
    {
        public BoxSettingView()
        {
            InitializeComponent();
        }
    }
}
