/*
 * SaleLoanDto: holds Id, CustomerAccountId, CustomerId, Exchange, InterestRate, InterestType, MoneyId,
 * NumberInstallment and more as the backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

public class SaleLoanDto : ISaleLoan
{
    public int Id { get; set; }
    public int CustomerAccountId { get; set; }
    public int CustomerId { get; set; }
    public decimal Exchange { get; set; }
    public decimal InterestRate { get; set; }
    public int InterestType { get; set; }
    public int MoneyId { get; set; }
    public int NumberInstallment { get; set; }
    public int SaleId { get; set; }
    public DateTime StartDate { get; set; }
    public bool Status { get; set; }
    public int TenantId { get; set; }
    public decimal TotalAmount { get; set; }
    public decimal TotalCapital { get; set; }
    public decimal TotalInterest { get; set; }
    public decimal TotalTax { get; set; }
    public int TypesOfTerm { get; set; }
}
