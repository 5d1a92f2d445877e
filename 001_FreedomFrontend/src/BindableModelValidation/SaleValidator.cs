/*
 * Declares the FluentValidation rules for a sale before it is posted, on the members of ISale that the
 * screen fills.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class SaleValidator : AbstractValidator<ISale>
{
    public SaleValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.UserId).UserID();
        RuleFor(x => x.CustomerId).Generic(1, int.MaxValue, Lang.CustomerIsNotValid, nameof(Lang.CustomerIsNotValid));
        RuleFor(x => x.MoneyId).Generic(1, int.MaxValue, Lang.moneyIsInvalid, nameof(Lang.moneyIsInvalid));
        RuleFor(x => x.BoxId).Generic(1, int.MaxValue, Lang.BoxIsInvalid, nameof(Lang.BoxIsInvalid));
        RuleFor(x => x.ShopId).Generic(1, int.MaxValue, Lang.ShopIsInvalid, nameof(Lang.ShopIsInvalid));
        // OperationTypeId goes through its own OperationTypeID extension instead of Generic, so
        // its range and message are set inside that extension and not here.
        RuleFor(x => x.OperationTypeId).OperationTypeID();
        // TotalNet's lower bound is 0, whereas CustomerPaymentValidator gives PayValue 0.001, so
        // the two rules hold a zero amount to different bounds.
        RuleFor(x => x.TotalNet).Generic(0, decimal.MaxValue, Lang.AmountIsInvalid, nameof(Lang.AmountIsInvalid));
    }
}
