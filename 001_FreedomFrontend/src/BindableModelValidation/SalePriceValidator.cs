/*
 * Declares the FluentValidation rules for a product's sale price before the product is saved, on the
 * members of ISalePrice that the screen fills.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class SalePriceValidator : AbstractValidator<ISalePrice>
{
    public SalePriceValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.MoneyId).Generic(1, int.MaxValue, Lang.moneyIsInvalid, nameof(Lang.moneyIsInvalid));
        RuleFor(x => x.ValuePrice).Generic(0, decimal.MaxValue, Lang.SalePriceIsInvalid, nameof(Lang.SalePriceIsInvalid));
    }
}
