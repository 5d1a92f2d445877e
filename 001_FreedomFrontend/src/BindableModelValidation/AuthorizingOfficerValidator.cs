/*
 * Declares the FluentValidation rules for an authorizing officer before it is posted or put, on the
 * members of IAuthorizingOfficer that the screen fills. Rules with a Lang message go through the
 * shared extensions; the others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Langs;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class AuthorizingOfficerValidator : AbstractValidator<IAuthorizingOfficer>
{
    public AuthorizingOfficerValidator()
    {
        RuleFor(x => x.Id).ID();
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.FullName).NotEmpty().MaximumLength(50);
        RuleFor(x => x.CardId).NotEmpty().MaximumLength(50);
        RuleFor(x => x.Email).NotEmpty().EmailAddress();
        RuleFor(x => x.BirthDate).Generic(Lang.BirthDateIsInvalid, nameof(Lang.BirthDateIsInvalid));
    }
}
