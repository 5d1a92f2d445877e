/*
 * Declares image helpers that produce a BitmapImage, convert a BitmapSource to bytes, and load a
 * BitmapImage from a URL asynchronously with cancellation.
 */
using System.Windows;
using System.Windows.Interop;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;
using System.Net.Http;
using System.Threading;

namespace Freedom.SWForms.Inteface
{
    public interface ISWFImageService
    {
        BitmapImage CaptureImageCopy();
        byte[] ImageToByteArray(BitmapSource imageIn);
        Task<BitmapImage> CreateBitmapImageFromUrl(string url, CancellationToken cancellationToken);
    }
}
