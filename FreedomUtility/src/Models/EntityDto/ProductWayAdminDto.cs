/*
 * ProductWayAdminDto: holds ProductId, WayAdminId as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class ProductWayAdminDto
{
    public int ProductId { get; set; }
    public int WayAdminId { get; set; }
}
