/*
 * Implements IImageService, which declares no members, so it holds no code.
 */
using Freedom.UICore.Interface;

namespace Freedom.UICore.Implement
{
    public class ImageService : IImageService
    {
    }
}
