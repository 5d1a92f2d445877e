/*
 * ProductImageDto: holds PhotoId, ProductId, Id, PhotoIndex, TenantId, PhotoObject as the backend
 * sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class ProductImageDto
{
    public Guid PhotoId { get; set; }
    public int ProductId { get; set; }
    public int Id { get; set; }
    public int PhotoIndex { get; set; }
    public int TenantId { get; set; }
    public byte[] PhotoObject { get; set; }
}
