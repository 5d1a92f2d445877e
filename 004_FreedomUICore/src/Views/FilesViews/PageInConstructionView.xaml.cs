/*
 * Code-behind for the placeholder page; its constructor only loads the matching XAML markup.
 */
using System.Windows.Controls;

namespace Freedom.UICore.Views.FilesViews
{
    /// <summary>
    /// Interaction logic for PageInConstructionView.xaml
    /// </summary>
    public partial class PageInConstructionView : UserControl
    {
        public PageInConstructionView()
        {
            InitializeComponent();
        }
    }
}
