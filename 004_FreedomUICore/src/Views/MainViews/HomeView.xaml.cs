/*
 * Code-behind for the home screen that turns vertical mouse-wheel input on the Carousell scroll
 * viewer into horizontal scrolling.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace Freedom.UICore.Views.MainViews
{
    /// <summary>
    /// Interaction logic for HomeView.xaml
    /// </summary>
    public partial class HomeView : UserControl
    {
        public HomeView()
        {
            InitializeComponent();
        }
        private void Carousell_PreviewMouseWheel(object sender, MouseWheelEventArgs e)
        {
            ScrollViewer? scrollViewer = sender as ScrollViewer;
            // The handler is wired to the viewer in markup, so sender is that viewer; a negative
            // delta (wheel down) scrolls right, while a positive or zero delta scrolls left, five
            // line steps per event.
            if (e.Delta < 0)
            {
                for (int i = 0; i < 5; i++)
                    scrollViewer.LineRight();
            }
            else
            {
                for (int i = 0; i < 5; i++)
                    scrollViewer.LineLeft();
            }
            // Marking the event handled keeps the viewer from also applying its own vertical
            // scroll.
            e.Handled = true;
        }
    }
}
