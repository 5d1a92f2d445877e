/*
 * ICustomerPayment: holds TenantId, CustomerId, MoneyId, BoxId, PayValue, Concept, UserId as the
 * members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ICustomerPayment
{
    int TenantId { get; set; }
    int CustomerId { get; set; }
    int MoneyId { get; set; }
    int BoxId { get; set; }
    decimal PayValue { get; set; }
    string Concept { get; set; }
    Guid UserId { get; set; }
}
