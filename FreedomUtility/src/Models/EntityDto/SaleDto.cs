/*
 * SaleDto: holds BoxId, Exchange, MoneyId, IsExpress, ShopId, Id, SalesDate, TenantId and more as the
 * backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

/// <summary>
/// Implements ISale. The sale's lines, instalments, authorization and loan travel nested in the
/// same object, so one instance carries the whole sale.
/// </summary>
public class SaleDto : ISale
{
    public int BoxId { get; set; }
    public decimal Exchange { get; set; }
    public int MoneyId { get; set; }
    public bool IsExpress { get; set; }
    public int ShopId { get; set; }
    public int Id { get; set; }
    public DateTime SalesDate { get; set; }
    public int TenantId { get; set; }
    public int EmployeeId { get; set; }
    public int OperationTypeId { get; set; }
    public int CustomerAccountId { get; set; }
    public int CustomerId { get; set; }
    public int PersonId { get; set; }
    public string Invoice { get; set; }
    /// <summary>
    /// SerialId and UserId are Guids, so when unset they hold Guid.Empty, not null.
    /// </summary>
    public Guid SerialId { get; set; }
    public Guid UserId { get; set; }
    public bool Status { get; set; }
    public decimal TotalCost { get; set; }
    public decimal TotalDiscount { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalNet { get; set; }
    public decimal TotalTax { get; set; }
    /// <summary>
    /// The two sequences and the two nested objects below have no initializer and are null until
    /// assigned, so code that reads them must allow for null.
    /// </summary>
    public IEnumerable<SaleDetailDto> SaleDetailsDtos { get; set; }
    public IEnumerable<SaleFeesDto> SaleFeesDtos { get; set; }
    public SaleAuthorizeDto SaleAuthorizeDto { get; set; }
    public SaleLoanDto SaleLoanDto { get; set; }
}
