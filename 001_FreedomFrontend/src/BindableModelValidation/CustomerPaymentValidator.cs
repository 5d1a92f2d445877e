/*
 * Declares the FluentValidation rules for a customer payment before it is posted, on the members of
 * ICustomerPayment that the screen fills.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class CustomerPaymentValidator : AbstractValidator<ICustomerPayment>
{
    public CustomerPaymentValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.UserId).UserID();
        RuleFor(x => x.CustomerId).Generic(1, int.MaxValue, Lang.CustomerIsNotValid, nameof(Lang.CustomerIsNotValid));
        RuleFor(x => x.MoneyId).Generic(1, int.MaxValue, Lang.moneyIsInvalid, nameof(Lang.moneyIsInvalid));
        RuleFor(x => x.BoxId).Generic(1, int.MaxValue, Lang.BoxIsInvalid, nameof(Lang.BoxIsInvalid));
        RuleFor(x => x.PayValue).Generic(0.001m, decimal.MaxValue, Lang.AmountIsInvalid, nameof(Lang.AmountIsInvalid));
        RuleFor(x => x.Concept).Generic(1, 50, Lang.ConceptIsInvalid, nameof(Lang.ConceptIsInvalid));
    }
}
