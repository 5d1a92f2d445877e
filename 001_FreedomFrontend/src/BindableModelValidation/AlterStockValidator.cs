/*
 * Declares the FluentValidation rules for a stock increase or decrease before it is sent, on the
 * members of IAlterStock that the screen fills.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class AlterStockValidator : AbstractValidator<IAlterStock>
{
    public AlterStockValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.UserId).UserID();
        RuleFor(x => x.ProductId).Generic(1, int.MaxValue, Lang.ProductIsInvalid, nameof(Lang.ProductIsInvalid));
        RuleFor(x => x.ShopId).Generic(1, int.MaxValue, Lang.ShopIsInvalid, nameof(Lang.ShopIsInvalid));
        RuleFor(x => x.Increase).Generic(0, decimal.MaxValue, Lang.QuantityIsNotValid, nameof(Lang.QuantityIsNotValid));
        RuleFor(x => x.Decrease).Generic(0, decimal.MaxValue, Lang.QuantityIsNotValid, nameof(Lang.QuantityIsNotValid));
        RuleFor(x => x.SettingType).Generic(1, 50, Lang.SettingTypeStockIsInvalid, nameof(Lang.SettingTypeStockIsInvalid));
    }
}
