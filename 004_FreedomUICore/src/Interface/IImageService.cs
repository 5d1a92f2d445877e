namespace Freedom.UICore.Interface;

/// <summary>
/// Image service of the product screen.
/// </summary>
public interface IImageService
{
}
