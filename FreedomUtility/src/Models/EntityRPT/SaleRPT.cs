/*
 * One sale as the invoice, ticket and internal-control documents print it: company, shop and box,
 * customer, operation type, currency and its decimal places, the net total and the detail lines.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class SaleRPT
{
    public int Id { get; set; }
    public string CompanyName { get; set; }
    public string CompanyAddress { get; set; }
    public string CompanyCity { get; set; }
    public string CompanyCountry { get; set; }
    public string CompanyPhoneNumber { get; set; }
    public string ShopName { get; set; }
    public string BoxName { get; set; }
    public string OperationTypeName { get; set; }
    public string MoneyName { get; set; }
    public string UserName { get; set; }
    public string CustomerName { get; set; }
    public string CustomerRuc { get; set; }
    public int CustomerAccountId { get; set; }
    public string CustomerAddress { get; set; }
    public string CustomerPhone { get; set; }
    public int DecimalPlaces { get; set; }
    public long? Invoice { get; set; }
    public string CompanyState { get; set; }
    public int BoxId { get; set; }
    public int OperationTypeId { get; set; }
    public DateTime SalesDate { get; set; }
    public string CustomerAccount { get; set; }
    public decimal TotalNet { get; set; }
    public string AuthorizingOfficer { get; set; }
    public string AuthorizedStaff { get; set; }
    public List<SaleDetailRPT> SaleDetails { get; set; } = [];
}
