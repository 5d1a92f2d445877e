/*
 * Declares the FluentValidation rules for a state before it is posted or put; the state must name its
 * country, on the members of IState that the screen fills. Rules with a Lang message go through the
 * shared extensions; the others use FluentValidation's own rules and messages.
 */
using FluentValidation;
using Freedom.Utility.Models.InterfaceEntity;
using Freedom.Utility.ValidatorExtension;

namespace Freedom.Frontend.BindableModelValidation;

public class StateValidator : AbstractValidator<IState>
{
    public StateValidator()
    {
        RuleFor(x => x.Id).ID();
        RuleFor(x => x.TenantId).TenantID();
        RuleFor(x => x.Name).NotEmpty().MaximumLength(50);
        RuleFor(x => x.CountryId).GreaterThan(0);
    }
}
