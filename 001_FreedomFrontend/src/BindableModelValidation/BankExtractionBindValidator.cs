/*
 * Builds the FluentValidation rule set for a bank movement before it is saved. The constructor
 * registers one rule per property, and FluentValidation runs them in that order when the validator
 * is invoked. Each rule comes from a shared extension, and every failure pairs a localized Lang
 * message with a fixed code string.
 */
using FluentValidation;
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.Langs;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation
{
    public class BankExtractionBindValidator : AbstractValidator<BankExtractionBind>
    {
        public BankExtractionBindValidator()
        {
            RuleFor(x => x.Id).ID();

            RuleFor(x => x.TenantId).TenantID();

            // Numeric overloads take a lower and an upper bound before the message, and the ids
            // here pass 1 as the lower bound.
            RuleFor(x => x.BankAccountId).Generic(1, int.MaxValue, Lang.BankAccountIsInvalid, "BankAccountIsInvalid");

            RuleFor(x => x.BankId).Generic(1, int.MaxValue, Lang.BankIdIsInvalid, "BankIdIsInvalid");

            RuleFor(x => x.IsDeferredCheck).Generic(Lang.DeferredCheckIsInvalid,
                "DeferredCheckIsInvalid");

            RuleFor(x => x.UserId).UserID();

            RuleFor(x => x.OperationTypeId).OperationTypeID();

            RuleFor(x => x.PostedDate).Generic(Lang.PostedDateIsInvalid, "PostedDateIsInvalid");

            RuleFor(x => x.PaymentDate).Generic(Lang.PaymentDateIsInvalid, "PaymentDateIsInvalid");

            RuleFor(x => x.CheckNumber).Generic(1, long.MaxValue, Lang.CheckNumberIsInvalid, "CheckNumberIsInvalid");

            // Amount passes 0 rather than 1 as its lower bound, unlike the ids and the check
            // number.
            RuleFor(x => x.Amount).Generic(0, decimal.MaxValue, Lang.AmountIsInvalid, "AmountIsInvalid");

            // Payee and Concept both pass the bounds 1 and 50.
            RuleFor(x => x.Payee).Generic(1, 50, Lang.PayeeIsInvalid, "PayeeIsInvalid");

            RuleFor(x => x.Concept).Generic(1, 50, Lang.ConceptIsInvalid, "ConceptIsInvalid");

            RuleFor(x => x.Status).Status();
        }
    }
}
