/*
 * WithholdingPercentVAT5Dto: holds Id, PercentValue as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class WithholdingPercentVAT5Dto
{
    public int Id { get; set; }
    public decimal PercentValue { get; set; }
}
