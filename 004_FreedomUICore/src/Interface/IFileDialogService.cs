using System.Windows.Media.Imaging;

namespace Freedom.UICore.Interface;

public interface IFileDialogService
{
    /// <summary>
    /// Lets the user pick a picture; null when none was chosen.
    /// </summary>
    BitmapImage? GetImageFromDialog();
}
