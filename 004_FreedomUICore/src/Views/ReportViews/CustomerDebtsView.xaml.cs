using System.Windows.Controls;

namespace Freedom.UICore.Views.ReportViews
{
    /// <summary>
    /// Interaction logic for CustomerDebtsView.xaml
    /// </summary>
    public partial class CustomerDebtsView : UserControl
    {
        public CustomerDebtsView()
        {
            InitializeComponent();
        }
    }
}
