/*
 * SaleFeesDto: holds CustomerAccountId, CustomerId, Exchange, MoneyId, SaleId, Status, PromissoryNote,
 * Expirate and more as the backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

public class SaleFeesDto : ISaleFees
{
    public int CustomerAccountId { get; set; }
    public int CustomerId { get; set; }
    public decimal Exchange { get; set; }
    public int MoneyId { get; set; }
    public int SaleId { get; set; }
    public bool Status { get; set; }
    public int PromissoryNote { get; set; }
    public DateTime Expirate { get; set; }
    public int Id { get; set; }
    public decimal Feesvalue { get; set; }
    public byte NumberFees { get; set; }
    public decimal Amortization { get; set; }
    public decimal LoanInterest { get; set; }
}
