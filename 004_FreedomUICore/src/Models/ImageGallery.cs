/*
 * Only ImageSource raises PropertyChanged, so a bound image updates when it is set; bindings do
 * not see changes to ProductId, ImageIndex or ImageUrl.
 */
using CommunityToolkit.Mvvm.ComponentModel;
using System.Windows.Media;

namespace Freedom.UICore.Models;

/// <summary>
/// One image slot of a product's gallery.
/// </summary>
public class ImageGallery : ObservableObject
{
    private ImageSource? _imageSource;

    public int ProductId { get; set; }

    public int ImageIndex { get; set; }

    public string ImageUrl { get; set; } = string.Empty;

    public ImageSource? ImageSource
    {
        get => _imageSource;
        set => SetProperty(ref _imageSource, value);
    }
}
