/*
 * Declares the FluentValidation rules for a product subgroup before it is posted or put; the subgroup
 * must name its group, on the members of ISubGroup that the screen fills. Rules with a Lang message go
 * through the shared extensions; the others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class SubGroupValidator : AbstractValidator<ISubGroup>
{
    public SubGroupValidator()
    {
        RuleFor(x => x.Id).ID();
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.Name).NotEmpty().MaximumLength(50);
        RuleFor(x => x.GroupId).GreaterThan(0);
    }
}
