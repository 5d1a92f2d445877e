/*
 * The shop as the session keeps it in its ShopRTO, so callers can cast the one to the other.
 */
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Utility.Models.EntityDto;

public class ShopDto : ShopRTO
{
}
