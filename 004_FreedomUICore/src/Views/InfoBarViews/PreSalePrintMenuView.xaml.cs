/*
 * Code-behind for the pre-sale print menu; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.InfoBarViews
{
    /// <summary>
    /// Interaction logic for PreSalePrintMenuView.xaml
    /// </summary>
    public partial class PreSalePrintMenuView : UserControl
    {
        public PreSalePrintMenuView()
        {
            InitializeComponent();
        }
    }
}
