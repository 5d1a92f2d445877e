/*
 * The bank deposit report handed to IBankDepositReport; no caller reads a member of it yet.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class BankDepositRPT
{
}
