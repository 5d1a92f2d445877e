/*
 * PurchaseDto: the purchase the purchase screen posts to `purchases`: provider, supplier's invoice
 * number, operation type, currency, shop, box, user, totals, its lines and, on credit, its instalments.
 */
namespace Freedom.Utility.Models.EntityDto;

public class PurchaseDto
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public DateTime PurchaseDate { get; set; }
    public long InvoiceNum { get; set; }
    public int OperationTypeId { get; set; }
    public int ProviderId { get; set; }
    public int MoneyId { get; set; }
    public decimal Exchange { get; set; }
    public Guid UserId { get; set; }
    public int ShopId { get; set; }
    public int BoxId { get; set; }
    public bool Status { get; set; }
    public decimal Total { get; set; }
    public decimal TotalTax { get; set; }
    public IEnumerable<PurchaseDetailDto> PurchaseDetailsDtos { get; set; }
    public IEnumerable<PurchaseFeesDto> PurchaseFeesDtos { get; set; }
}
