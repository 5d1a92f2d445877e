/*
 * PreSaleDto: the pre-sale the sale-order screen posts to the backend's pre-sale root: shop, box,
 * currency, operation type, customer, serial, totals and its lines.
 */
namespace Freedom.Utility.Models.EntityDto;

public class PreSaleDto
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public int ShopId { get; set; }
    public int BoxId { get; set; }
    public int MoneyId { get; set; }
    public decimal Exchange { get; set; }
    public int EmployeeId { get; set; }
    public int OperationTypeId { get; set; }
    public int CustomerAccountId { get; set; }
    public int CustomerId { get; set; }
    public DateTime PresaleDate { get; set; }
    public DateTime DeliveryDate { get; set; }
    public Guid SerialId { get; set; }
    public Guid UserId { get; set; }
    public bool Status { get; set; }
    public decimal TotalCost { get; set; }
    public decimal TotalDiscount { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalNet { get; set; }
    public decimal TotalTax { get; set; }
    public IEnumerable<PreSaleDetailDto> PreSaleDetailsDtos { get; set; }
}
