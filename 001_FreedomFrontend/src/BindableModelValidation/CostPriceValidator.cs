/*
 * Declares the FluentValidation rules for a product's cost price before the product is saved, on the
 * members of ICostPrice that the screen fills.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class CostPriceValidator : AbstractValidator<ICostPrice>
{
    public CostPriceValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.MoneyId).Generic(1, int.MaxValue, Lang.moneyIsInvalid, nameof(Lang.moneyIsInvalid));
        RuleFor(x => x.CostValue).Generic(0, decimal.MaxValue, Lang.AmountIsInvalid, nameof(Lang.AmountIsInvalid));
    }
}
