/*
 * ISaleLoan: holds TenantId, CustomerId, MoneyId, TotalCapital, InterestRate, NumberInstallment,
 * InterestType, TypesOfTerm as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ISaleLoan
{
    int TenantId { get; set; }
    int CustomerId { get; set; }
    int MoneyId { get; set; }
    decimal TotalCapital { get; set; }
    decimal InterestRate { get; set; }
    int NumberInstallment { get; set; }
    int InterestType { get; set; }
    int TypesOfTerm { get; set; }
}
