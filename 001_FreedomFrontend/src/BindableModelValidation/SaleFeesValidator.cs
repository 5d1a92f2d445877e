/*
 * Declares the FluentValidation rules for one instalment of a sale before the sale is posted, on the
 * members of ISaleFees that the screen fills. Rules with a Lang message go through the shared
 * extensions; the others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class SaleFeesValidator : AbstractValidator<ISaleFees>
{
    public SaleFeesValidator()
    {
        RuleFor(x => x.MoneyId).Generic(1, int.MaxValue, Lang.moneyIsInvalid, nameof(Lang.moneyIsInvalid));
        RuleFor(x => x.Feesvalue).Generic(0, decimal.MaxValue, Lang.AmountIsInvalid, nameof(Lang.AmountIsInvalid));
        RuleFor(x => x.NumberFees).GreaterThan((byte)0);
    }
}
