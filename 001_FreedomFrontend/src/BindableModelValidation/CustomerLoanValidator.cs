/*
 * Declares FluentValidation rules for a CustomerLoanBind, each routed through the Generic
 * extension with a lower and upper bound, a localized message and that message's resource name.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class CustomerLoanValidator : AbstractValidator<CustomerLoanBind>
{
    public CustomerLoanValidator()
    {
        RuleFor(x => x.CustomerId).Generic(1, int.MaxValue, Lang.CustomerIsNotValid, nameof(Lang.CustomerIsNotValid));
        // The 0.001m lower bound, shared with the interest rate, puts a zero amount below the
        // allowed range.
        RuleFor(x => x.Capital).Generic(0.001m, decimal.MaxValue, Lang.CashAmountIsInvalid, nameof(Lang.CashAmountIsInvalid));
        RuleFor(x => x.InterestRate).Generic(0.001m, decimal.MaxValue, Lang.InterestIsInvalid, nameof(Lang.InterestIsInvalid));
        RuleFor(x => x.NumberInstallment).Generic(1, int.MaxValue, Lang.NumberOfInstallmentsInvalid, nameof(Lang.NumberOfInstallmentsInvalid));
        // Unlike the other rules, no bounds are passed here, only the message and its key.
        RuleFor(x => x.TransactionDate).Generic(Lang.TransactionDateIsInvalid, nameof(Lang.TransactionDateIsInvalid));
        RuleFor(x => x.TermType).Generic(1, int.MaxValue, Lang.TermTypeIsInvalid, nameof(Lang.TermTypeIsInvalid));
        RuleFor(x => x.InterestType).Generic(1, int.MaxValue, Lang.TypeOfInterestIsInvalid, nameof(Lang.TypeOfInterestIsInvalid));
    }
}
