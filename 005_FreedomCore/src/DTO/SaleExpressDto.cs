/*
 * SaleExpressDto: holds SerialId, Id, SalesDate, BoxId, ShopId, TenantId, EmployeeId, MoneyId and more
 * as the backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.EntityDto;

namespace Freedom.Core.DTO;

/// <summary>
/// A sale as one JSON body: the header, its detail lines, its fees and an authorization. Nothing
/// here derives the Total fields from the lines, so whoever fills them must keep them in step.
/// </summary>
public class SaleExpressDto
{
    public Guid SerialId { get; set; }
    public int Id { get; set; }
    public DateTime SalesDate { get; set; }
    public int BoxId { get; set; }
    public int ShopId { get; set; }
    public int TenantId { get; set; }
    public int EmployeeId { get; set; }
    public int MoneyId { get; set; }
    public decimal Exchange { get; set; }
    public int OperationTypeId { get; set; }
    public int CustomerAccountId { get; set; }
    public int CustomerId { get; set; }
    public int PersonId { get; set; }
    public string Invoice { get; set; }
    public Guid UserId { get; set; }
    public bool Status { get; set; }
    public decimal TotalCost { get; set; }
    public decimal TotalDiscount { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalNet { get; set; }
    public decimal TotalTax { get; set; }
    /// <summary>
    /// The lines are nested objects with their own SaleId, so the sale's Id appears once here and
    /// again in each line.
    /// </summary>
    public IEnumerable<SaleExpressDetailDto> SaleExpressDetailDtos { get; set; }
    public IEnumerable<SaleFeesDto> SaleFeesDtos { get; set; }
    public SaleAuthorizeDto SaleAuthorizeDto { get; set; }
}
