/*
 * Declares the FluentValidation rules for a package before it is posted or put, on the members of
 * IPackage that the screen fills. Rules with a Lang message go through the shared extensions; the
 * others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class PackageValidator : AbstractValidator<IPackage>
{
    public PackageValidator()
    {
        RuleFor(x => x.Id).ID();
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.Name).NotEmpty().MaximumLength(50);
    }
}
