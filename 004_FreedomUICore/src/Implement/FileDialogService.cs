/*
 * Shows a single-selection Open dialog for a picture and returns it as a BitmapImage built from
 * the chosen path, or null.
 */
using Freedom.UICore.Interface;
using Microsoft.Win32;
using System.Windows.Media.Imaging;

namespace Freedom.UICore.Implement
{
    public class FileDialogService : IFileDialogService
    {
        public BitmapImage? GetImageFromDialog()
        {
            try
            {
                OpenFileDialog filedialog = new OpenFileDialog
                {
                    Multiselect = false,
                    Title = "Select a Picture",
                    Filter =
                        "All Files |*.*|JPEG Files (*.jpeg)|*.jpeg|PNG Files (*.png)|*.png|JPG Files (*.jpg)|*.jpg|GIF Files (*.gif)|*.gif|WEBP Files (*.webp)|*.webp"
                };

                // ShowDialog returns a nullable bool, so a cancelled or closed dialog fails the ==
                // true test and yields null.
                if (filedialog.ShowDialog() == true)
                {
                    return new BitmapImage(new Uri(filedialog.FileName));
                }

                return null;
            }
            catch (Exception)
            {
                // Any exception, for example from building the Uri or loading the image, also
                // yields null.
                return null;
            }
        }
    }
}
