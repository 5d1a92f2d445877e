/*
 * WithholdingVoucherDto as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class WithholdingVoucherDto
{
}
