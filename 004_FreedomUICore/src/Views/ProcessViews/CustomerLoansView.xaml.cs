using System.Windows.Controls;

namespace Freedom.UICore.Views.ProcessViews
{
    /// <summary>
    /// Interaction logic for CustomerLoansView.xaml
    /// </summary>
    public partial class CustomerLoansView : UserControl
    {
        public CustomerLoansView()
        {
            InitializeComponent();
        }
    }
}
