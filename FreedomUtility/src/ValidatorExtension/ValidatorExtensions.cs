/*
 * The rules the validators share. ID, TenantID, UserID, OperationTypeID and Status check the keys and
 * the state every record carries; Generic checks a value against the bounds, or the presence, that
 * the validator names, and reports the message and code it is given.
 */
using FluentValidation;
using Freedom.Utility.Langs;

namespace Freedom.Utility.ValidatorExtension;

public static class ValidatorExtensions
{
    /// <summary>
    /// A record's own key: 0 for a new record, positive once stored.
    /// </summary>
    public static IRuleBuilderOptions<T, int> ID<T>(this IRuleBuilder<T, int> rule)
    {
        return rule.GreaterThanOrEqualTo(0);
    }

    /// <summary>
    /// The tenant (company) a record belongs to: always a stored one.
    /// </summary>
    public static IRuleBuilderOptions<T, int> TenantID<T>(this IRuleBuilder<T, int> rule)
    {
        return rule.GreaterThan(0);
    }

    /// <summary>
    /// The user who records it: never the empty key.
    /// </summary>
    public static IRuleBuilderOptions<T, Guid> UserID<T>(this IRuleBuilder<T, Guid> rule)
    {
        return rule.NotEqual(Guid.Empty);
    }

    /// <summary>
    /// The operation type of a movement: always a stored one.
    /// </summary>
    public static IRuleBuilderOptions<T, int> OperationTypeID<T>(this IRuleBuilder<T, int> rule)
    {
        return rule.GreaterThan(0)
            .WithMessage(Lang.OperationTypeIsInvalid)
            .WithErrorCode(nameof(Lang.OperationTypeIsInvalid));
    }

    /// <summary>
    /// A record is saved active.
    /// </summary>
    public static IRuleBuilderOptions<T, bool> Status<T>(this IRuleBuilder<T, bool> rule)
    {
        return rule.Equal(true);
    }

    /// <summary>
    /// A number between min and max, both included.
    /// </summary>
    public static IRuleBuilderOptions<T, TProperty> Generic<T, TProperty>(this IRuleBuilder<T, TProperty> rule,
        TProperty min, TProperty max, string message, string code)
        where TProperty : IComparable<TProperty>, IComparable
    {
        return rule.InclusiveBetween(min, max).WithMessage(message).WithErrorCode(code);
    }

    /// <summary>
    /// A text of min to max characters; a missing text fails as well.
    /// </summary>
    public static IRuleBuilderOptions<T, string> Generic<T>(this IRuleBuilder<T, string> rule,
        int min, int max, string message, string code)
    {
        return rule.Must(value => value != null && value.Length >= min && value.Length <= max)
            .WithMessage(message).WithErrorCode(code);
    }

    /// <summary>
    /// A date that has been set.
    /// </summary>
    public static IRuleBuilderOptions<T, DateTime> Generic<T>(this IRuleBuilder<T, DateTime> rule, string message, string code)
    {
        return rule.NotEmpty().WithMessage(message).WithErrorCode(code);
    }

    /// <summary>
    /// A value that has been given (a ticked or cleared box, a picked date).
    /// </summary>
    public static IRuleBuilderOptions<T, TProperty> Generic<T, TProperty>(this IRuleBuilder<T, TProperty> rule, string message, string code)
    {
        return rule.NotNull().WithMessage(message).WithErrorCode(code);
    }
}
