/*
 * ProductDrugDto: holds ProductId, DrugId as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class ProductDrugDto
{
    public int ProductId { get; set; }
    public int DrugId { get; set; }
}
