/*
 * Declares the FluentValidation rules for the loan part of a sale before it is posted, on the members
 * of ISaleLoan that the screen fills.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

/// <summary>
/// Every Generic rule here passes a Lang text together with nameof of that same Lang member, so the
/// message and its key name come from one symbol and are renamed together.
/// </summary>
public class SaleLoanValidator : AbstractValidator<ISaleLoan>
{
    public SaleLoanValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.CustomerId).Generic(1, int.MaxValue, Lang.CustomerIsNotValid, nameof(Lang.CustomerIsNotValid));
        RuleFor(x => x.MoneyId).Generic(1, int.MaxValue, Lang.moneyIsInvalid, nameof(Lang.moneyIsInvalid));
        // TotalCapital takes 0.001 as its lower bound while InterestRate below takes 0, so a loan
        // with no capital is held to a different bound than a loan with no interest.
        RuleFor(x => x.TotalCapital).Generic(0.001m, decimal.MaxValue, Lang.CashAmountIsInvalid, nameof(Lang.CashAmountIsInvalid));
        RuleFor(x => x.InterestRate).Generic(0, decimal.MaxValue, Lang.InterestIsInvalid, nameof(Lang.InterestIsInvalid));
        RuleFor(x => x.NumberInstallment).Generic(1, int.MaxValue, Lang.NumberOfInstallmentsInvalid, nameof(Lang.NumberOfInstallmentsInvalid));
        RuleFor(x => x.InterestType).Generic(1, int.MaxValue, Lang.TypeOfInterestIsInvalid, nameof(Lang.TypeOfInterestIsInvalid));
        RuleFor(x => x.TypesOfTerm).Generic(1, int.MaxValue, Lang.TermTypeIsInvalid, nameof(Lang.TermTypeIsInvalid));
    }
}
