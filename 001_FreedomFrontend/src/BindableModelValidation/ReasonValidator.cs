/*
 * Declares the FluentValidation rules for a return reason before it is posted or put, on the members
 * of IReason that the screen fills. Rules with a Lang message go through the shared extensions; the
 * others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class ReasonValidator : AbstractValidator<IReason>
{
    public ReasonValidator()
    {
        RuleFor(x => x.Id).ID();
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.Name).NotEmpty().MaximumLength(50);
    }
}
