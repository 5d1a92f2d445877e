/*
 * A cash box of a shop.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class BoxRTO
{
    public int Id { get; set; }
    public string Name { get; set; }
}
