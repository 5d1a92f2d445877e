/*
 * Declares the FluentValidation rules for a product's stock entry before the product is saved, on the
 * members of IStock that the screen fills.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class StockValidator : AbstractValidator<IStock>
{
    public StockValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.ShopId).Generic(1, int.MaxValue, Lang.ShopIsInvalid, nameof(Lang.ShopIsInvalid));
        RuleFor(x => x.StockQuantity).Generic(0, decimal.MaxValue, Lang.QuantityIsNotValid, nameof(Lang.QuantityIsNotValid));
    }
}
