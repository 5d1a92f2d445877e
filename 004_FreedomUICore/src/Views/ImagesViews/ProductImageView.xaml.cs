/*
 * A WPF user control that starts product gallery navigation through its view model when it loads.
 */
using Freedom.UICore.ViewModels.ImagesViews;
using System.Windows.Controls;

namespace Freedom.UICore.Views.ImagesViews
{
    /// <summary>
    /// Logica di interazione per ProductImageView.xaml
    /// </summary>
    public partial class ProductImageView : UserControl
    {
        public ProductImageView()
        {
            InitializeComponent();
            // The command runs on Loaded, when the DataContext is in place, rather than in the
            // constructor.
            Loaded += ProductImageView_Loaded;
        }

        private void ProductImageView_Loaded(object sender, System.Windows.RoutedEventArgs e)
        {
            ProductImageViewModel vm =  DataContext as ProductImageViewModel;
            // This runs each time Loaded fires, with a null command parameter.
            vm.NavProductGalleryCommand.Execute(null);
        }
    }
}
