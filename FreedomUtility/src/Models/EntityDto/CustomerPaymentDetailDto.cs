/*
 * CustomerPaymentDetailDto: one paid debt line of a customer payment as the backend receives it: the
 * sale paid, the amount applied and the late-payment interest.
 */
namespace Freedom.Utility.Models.EntityDto;

public class CustomerPaymentDetailDto
{
    public int SaleId { get; set; }
    public decimal PayValue { get; set; }
    public decimal Interest { get; set; }
}
