/*
 * Declares the FluentValidation rules for an "apply" record before it is posted or put, on the members
 * of IApply that the screen fills. Rules with a Lang message go through the shared extensions; the
 * others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class ApplyValidator : AbstractValidator<IApply>
{
    public ApplyValidator()
    {
        RuleFor(x => x.Id).ID();
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.Name).NotEmpty().MaximumLength(50);
    }
}
