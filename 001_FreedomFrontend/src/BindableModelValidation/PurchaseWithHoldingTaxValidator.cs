/*
 * Declares the FluentValidation rules for a purchase's tax withholding before it is posted, on the
 * members of IPurchaseWithHoldingTax that the screen fills. Rules with a Lang message go through the
 * shared extensions; the others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class PurchaseWithHoldingTaxValidator : AbstractValidator<IPurchaseWithHoldingTax>
{
    public PurchaseWithHoldingTaxValidator()
    {
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.PurchaseId).Generic(1, int.MaxValue, Lang.InvoiceNumberIsNotValid, nameof(Lang.InvoiceNumberIsNotValid));
        RuleFor(x => x.TipoComprobanteId).GreaterThan(0);
        RuleFor(x => x.RetentionTotalGeneral).Generic(0, decimal.MaxValue, Lang.AmountIsInvalid, nameof(Lang.AmountIsInvalid));
    }
}
