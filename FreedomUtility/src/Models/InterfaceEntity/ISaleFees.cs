/*
 * ISaleFees: holds MoneyId, Feesvalue, NumberFees as the members the validators and screens use.
 */
namespace Freedom.Utility.Models.InterfaceEntity;

public interface ISaleFees
{
    int MoneyId { get; set; }
    decimal Feesvalue { get; set; }
    byte NumberFees { get; set; }
}
