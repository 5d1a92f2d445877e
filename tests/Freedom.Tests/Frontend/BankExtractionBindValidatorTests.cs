/*
 * Checks BankExtractionBindValidator rule by rule. ValidMovement builds a movement that passes
 * every rule. Each rejection case breaks one property through ValidatorTestSupport.Set and expects
 * exactly one error on that property, with its code where one is given and a non-empty message.
 * Further cases show that Payee and Concept allow fifty characters but not fifty-one, and that the
 * edge values of other rules still pass.
 */
using Freedom.Frontend.BindableModelValidation;
using Freedom.Frontend.Models.Bindable;
using Xunit;

namespace Freedom.Tests.Frontend;

/// <summary>BankExtractionBindValidator: a bank movement before it is saved, and each rule it states.</summary>
public sealed class BankExtractionBindValidatorTests
{
    /// <summary>
    /// Strings exactly at, and one past, the fifty-character limit for Payee and Concept.
    /// </summary>
    private static readonly string Fifty = new('x', 50);
    private static readonly string FiftyOne = new('x', 51);

    /// <summary>
    /// Every value here lies inside its rule. The rejection cases rely on this, since each of them
    /// expects a single error.
    /// </summary>
    private static BankExtractionBind ValidMovement() => new()
    {
        Id = 0,
        TenantId = 3,
        BankAccountId = 11,
        BankId = 2,
        IsDeferredCheck = false,
        UserId = Guid.Parse("6f1c2d3e-0000-4000-8000-000000000001"),
        OperationTypeId = 4,
        PostedDate = new DateTime(2024, 3, 5),
        PaymentDate = new DateTime(2024, 3, 20),
        CheckNumber = 100234,
        Amount = 250000m,
        Payee = "Proveedora del Este S.A.",
        Concept = "Pago de factura 001-001-0000123",
        Status = true,
    };

    [Fact]
    public void AcceptsAValidMovement()
    {
        var result = new BankExtractionBindValidator().Validate(ValidMovement());

        // The errors are joined into the failure message, so a failing run names the rule that
        // fired.
        Assert.True(result.IsValid, string.Join("; ", result.Errors));
    }

    // A null code means the rule reports FluentValidation's own code and message.
    [Theory]
    [InlineData(nameof(BankExtractionBind.Id), -1, null)]
    [InlineData(nameof(BankExtractionBind.TenantId), 0, null)]
    [InlineData(nameof(BankExtractionBind.BankAccountId), 0, "BankAccountIsInvalid")]
    [InlineData(nameof(BankExtractionBind.BankId), 0, "BankIdIsInvalid")]
    [InlineData(nameof(BankExtractionBind.IsDeferredCheck), null, "DeferredCheckIsInvalid")]
    [InlineData(nameof(BankExtractionBind.UserId), "00000000-0000-0000-0000-000000000000", null)]
    [InlineData(nameof(BankExtractionBind.OperationTypeId), 0, "OperationTypeIsInvalid")]
    [InlineData(nameof(BankExtractionBind.PostedDate), null, "PostedDateIsInvalid")]
    [InlineData(nameof(BankExtractionBind.PaymentDate), null, "PaymentDateIsInvalid")]
    [InlineData(nameof(BankExtractionBind.CheckNumber), 0, "CheckNumberIsInvalid")]
    [InlineData(nameof(BankExtractionBind.Amount), -0.01, "AmountIsInvalid")]
    [InlineData(nameof(BankExtractionBind.Payee), null, "PayeeIsInvalid")]
    [InlineData(nameof(BankExtractionBind.Payee), "", "PayeeIsInvalid")]
    [InlineData(nameof(BankExtractionBind.Concept), "", "ConceptIsInvalid")]
    [InlineData(nameof(BankExtractionBind.Status), false, null)]
    public void RejectsEachRuleWithItsCode(string property, object? value, string? code)
    {
        // Set converts the InlineData value to the property's type. Null becomes the default of a
        // non-nullable value type (false, 0, Guid.Empty), doubles are converted, and a Guid
        // arrives as text.
        var movement = ValidMovement();
        ValidatorTestSupport.Set(movement, property, value);

        var result = new BankExtractionBindValidator().Validate(movement);

        // Assert.Single makes the case fail if the broken value trips no rule or also trips
        // another rule.
        var error = Assert.Single(result.Errors);
        Assert.Equal(property, error.PropertyName);
        if (code is not null)
        {
            Assert.Equal(code, error.ErrorCode);
        }
        Assert.False(string.IsNullOrWhiteSpace(error.ErrorMessage));
    }

    [Fact]
    public void PayeeAndConceptAllowFiftyCharactersAndNoMore()
    {
        var validator = new BankExtractionBindValidator();
        var atLimit = ValidMovement();
        atLimit.Payee = Fifty;
        atLimit.Concept = Fifty;
        var overLimit = ValidMovement();
        overLimit.Payee = FiftyOne;
        overLimit.Concept = FiftyOne;

        Assert.True(validator.Validate(atLimit).IsValid);
        // Both length rules must fire for the over-limit movement, and the test expects Payee
        // before Concept.
        Assert.Equal(["PayeeIsInvalid", "ConceptIsInvalid"], validator.Validate(overLimit).Errors.Select(e => e.ErrorCode));
    }

    /// <summary>
    /// These are the edges each rule still accepts: amount 0 against the rejected -0.01, check
    /// number 1 against the rejected 0, and a deferred check set to true.
    /// </summary>
    [Theory]
    [InlineData(nameof(BankExtractionBind.Amount), 0)]
    [InlineData(nameof(BankExtractionBind.IsDeferredCheck), true)]
    [InlineData(nameof(BankExtractionBind.CheckNumber), 1)]
    public void AcceptsTheBoundValues(string property, object value)
    {
        var movement = ValidMovement();
        ValidatorTestSupport.Set(movement, property, value);

        Assert.True(new BankExtractionBindValidator().Validate(movement).IsValid);
    }
}
