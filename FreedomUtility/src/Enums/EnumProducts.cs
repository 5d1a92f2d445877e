/*
 * The image slots of a product, as the 1-based image index the product screens send to the backend
 * (the gallery numbers its slots from 1).
 */
namespace Freedom.Utility;

public enum EnumProducts
{
    Primary = 1,
    Secondary = 2,
}
