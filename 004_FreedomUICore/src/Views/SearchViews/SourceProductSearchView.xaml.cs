/*
 * Code-behind for the source product search panel; the constructor only loads its XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.SearchViews
{
    /// <summary>
    /// Interaction logic for SourceProductSearchView.xaml
    /// </summary>
    public partial class SourceProductSearchView : UserControl
    {
        public SourceProductSearchView()
        {
            InitializeComponent();
        }
    }
}
