/*
 * PreSaleRTO: holds OperationTypeId, PresaleDate, CustomerName, CustomerRuc, CustomerAddress,
 * CustomerPhone, CustomerAccount, OperationTypeName and more as the backend sends or receives it in
 * JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class PreSaleRTO
{
    public int OperationTypeId { get; set; }
    public DateTime PresaleDate { get; set; }
    public string CustomerName { get; set; }
    public string CustomerRuc { get; set; }
    public string CustomerAddress { get; set; }
    public string CustomerPhone { get; set; }
    public string CustomerAccount { get; set; }
    public string OperationTypeName { get; set; }
    public string MoneyName { get; set; }
    public decimal TotalGross { get; set; }
    public decimal TotalDiscount { get; set; }
    public decimal TotalNet { get; set; }
    public string ShopName { get; set; }
    public string BoxName { get; set; }
    public string UserName { get; set; }
    public string AuthorizedStaff { get; set; }
    public string AuthorizingOfficer { get; set; }
    public int Id { get; set; }
}
