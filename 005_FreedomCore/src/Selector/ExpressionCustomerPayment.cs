/*
 * ExpressionCustomerPayment: builds the customer payment the backend receives from the payment
 * screen's bind object, and one payment line from each debt line the user paid.
 */
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.Models.EntityDto;
using System.Linq.Expressions;

namespace Freedom.Core.Selector;

public static class ExpressionCustomerPayment
{
    // The payment is new (Id 0); the bind's Id is the customer account it pays. The payment date is shown
    // as a short date; a text that does not parse pays today.
    public static Func<CustomerDebtBind, CustomerPaymentDto> ToCustomerPaymentDto = b => new CustomerPaymentDto
    {
        CustomerAccountId = b.Id, TenantId = b.TenantId, CustomerId = b.CustomerId, BoxId = b.BoxId, ShopId = b.ShopId,
        EmployeeId = b.EmployeeId, UserId = b.UserId, MoneyId = b.MoneyId, Exchange = b.Exchange,
        SerialId = b.SerialId, Concept = b.Concept, PayValue = b.TotalAmountImput,
        PaymentDate = DateTime.TryParse(b.PaymentDate, out var date) ? date : DateTime.Now
    };

    public static Expression<Func<CustomerDebtDetailBind, CustomerPaymentDetailDto>> ToCustomerPaymentDetailDto = d => new CustomerPaymentDetailDto
    {
        SaleId = d.Id, PayValue = d.ImputValue, Interest = d.InterestOnArrears
    };
}
