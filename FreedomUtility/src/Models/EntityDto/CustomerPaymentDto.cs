/*
 * CustomerPaymentDto: holds Id, TenantId, CustomerId, BoxId, ShopId, EmployeeId, UserId, MoneyId and
 * more as the backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

public class CustomerPaymentDto : ICustomerPayment
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public int CustomerId { get; set; }
    public int CustomerAccountId { get; set; }
    public int BoxId { get; set; }
    public int ShopId { get; set; }
    public int EmployeeId { get; set; }
    public Guid UserId { get; set; }
    public int MoneyId { get; set; }
    public decimal Exchange { get; set; }
    public string Concept { get; set; }
    public DateTime PaymentDate { get; set; }
    public decimal PayValue { get; set; }
    public List<CustomerPaymentDetailDto> CustomerPaymentDetails { get; set; }
    public Guid SerialId { get; set; }
}
