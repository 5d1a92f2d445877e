/*
 * Checks CustomerLoanValidator in the same way as the bank movement tests. ValidLoan passes every
 * rule. Each rejection case breaks one property and expects a single error with that property and
 * its code. The acceptance cases set the smallest or edge values the rules allow. Capital is
 * rejected at 0.0009 and accepted at 0.001, so its limit lies between the two.
 */
using Freedom.Frontend.BindableModelValidation;
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.Enums;
using Xunit;

namespace Freedom.Tests.Frontend;

/// <summary>CustomerLoanValidator: the loan the loan screen builds, and each rule it states.</summary>
public sealed class CustomerLoanValidatorTests
{
    /// <summary>
    /// Monthly term and simple interest are valid choices, and the bound cases switch to EveryYear
    /// and CompoundInterest to show those pass too.
    /// </summary>
    private static CustomerLoanBind ValidLoan() => new()
    {
        CustomerId = 7,
        Capital = 1500m,
        InterestRate = 3.5m,
        NumberInstallment = 12,
        TransactionDate = new DateTime(2024, 3, 5),
        TermType = (int)TimeIntervalEnum.Monthly,
        InterestType = (int)TypeOfInterestEnum.SimpleInterest,
    };

    [Fact]
    public void AcceptsAValidLoan()
    {
        var result = new CustomerLoanValidator().Validate(ValidLoan());

        Assert.True(result.IsValid, string.Join("; ", result.Errors));
    }

    /// <summary>
    /// TermType 0 and InterestType -1 are expected to fail, while the enum values cast to int pass.
    /// </summary>
    [Theory]
    [InlineData(nameof(CustomerLoanBind.CustomerId), 0, "CustomerIsNotValid")]
    [InlineData(nameof(CustomerLoanBind.Capital), 0, "CashAmountIsInvalid")]
    [InlineData(nameof(CustomerLoanBind.Capital), 0.0009, "CashAmountIsInvalid")]
    [InlineData(nameof(CustomerLoanBind.InterestRate), 0, "InterestIsInvalid")]
    [InlineData(nameof(CustomerLoanBind.NumberInstallment), 0, "NumberOfInstallmentsInvalid")]
    [InlineData(nameof(CustomerLoanBind.TransactionDate), null, "TransactionDateIsInvalid")]
    [InlineData(nameof(CustomerLoanBind.TermType), 0, "TermTypeIsInvalid")]
    [InlineData(nameof(CustomerLoanBind.InterestType), -1, "TypeOfInterestIsInvalid")]
    public void RejectsEachRuleWithItsCode(string property, object? value, string code)
    {
        var loan = ValidLoan();
        // Doubles from InlineData are converted to the property's type here, so 0.0009 reaches
        // Capital as a decimal.
        ValidatorTestSupport.Set(loan, property, value);

        var result = new CustomerLoanValidator().Validate(loan);

        // Exactly one error is expected, so a case also fails if another rule fires along with the
        // one under test.
        var error = Assert.Single(result.Errors);
        Assert.Equal(property, error.PropertyName);
        Assert.Equal(code, error.ErrorCode);
        Assert.False(string.IsNullOrWhiteSpace(error.ErrorMessage));
    }

    [Theory]
    [InlineData(nameof(CustomerLoanBind.Capital), 0.001)]
    [InlineData(nameof(CustomerLoanBind.InterestRate), 0.001)]
    [InlineData(nameof(CustomerLoanBind.NumberInstallment), 1)]
    [InlineData(nameof(CustomerLoanBind.TermType), (int)TimeIntervalEnum.EveryYear)]
    [InlineData(nameof(CustomerLoanBind.InterestType), (int)TypeOfInterestEnum.CompoundInterest)]
    public void AcceptsTheBoundValues(string property, object value)
    {
        var loan = ValidLoan();
        ValidatorTestSupport.Set(loan, property, value);

        Assert.True(new CustomerLoanValidator().Validate(loan).IsValid);
    }
}
