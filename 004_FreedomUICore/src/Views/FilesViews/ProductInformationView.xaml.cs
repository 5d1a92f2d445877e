/*
 * Code-behind for the product information screen; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for ProductInformationView.xaml
    /// </summary>
    public partial class ProductInformationView : UserControl
    {
        public ProductInformationView()
        {
            InitializeComponent();
        }
    }
}
