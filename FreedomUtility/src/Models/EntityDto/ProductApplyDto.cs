/*
 * ProductApplyDto: holds ProductId, ApplyId as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class ProductApplyDto
{
    public int ProductId { get; set; }
    public int ApplyId { get; set; }
}
