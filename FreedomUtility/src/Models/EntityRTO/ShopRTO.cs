/*
 * The shop the session sells from.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ShopRTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Address { get; set; }
    public string Phone { get; set; }
}
