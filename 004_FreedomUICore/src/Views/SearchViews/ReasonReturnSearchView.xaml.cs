/*
 * Code-behind for the return reason search panel; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for ReasonReturnSearchView.xaml
    /// </summary>
    public partial class ReasonReturnSearchView : UserControl
    {
        public ReasonReturnSearchView()
        {
            InitializeComponent();
        }
    }
}
