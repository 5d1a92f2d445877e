/*
 * Declares the FluentValidation rules for a product before it is posted or put, on the members of
 * IProduct that the screen fills. Rules with a Lang message go through the shared extensions; the
 * others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class ProductValidator : AbstractValidator<IProduct>
{
    public ProductValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.Code).Generic(1, 50, Lang.ProductCodeIsInvalid, nameof(Lang.ProductCodeIsInvalid));
        RuleFor(x => x.Name).NotEmpty().MaximumLength(50);
        RuleFor(x => x.MoneyId).Generic(1, int.MaxValue, Lang.ProductCurrencyIsInvalid, nameof(Lang.ProductCurrencyIsInvalid));
        RuleFor(x => x.ShopId).Generic(1, int.MaxValue, Lang.ShopIsInvalid, nameof(Lang.ShopIsInvalid));
    }
}
