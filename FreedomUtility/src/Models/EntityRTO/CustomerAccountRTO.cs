/*
 * CustomerAccountRTO: holds a customer's account (Id, AccountNum, Name, MoneyId, CreditLimit and the
 * customer, shop and employee it belongs to, with the customer's address and phone) as the backend
 * sends it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class CustomerAccountRTO
{
    public int Id { get; set; }
    public int TenantId { get; set; }
    public string AccountNum { get; set; }
    public string Name { get; set; }
    public int MoneyId { get; set; }
    public string MoneyName { get; set; }
    public decimal CreditLimit { get; set; }
    public int CustomerId { get; set; }
    public string CustomerFullName { get; set; }
    public string Ruc { get; set; }
    public string CustomerPhone { get; set; }
    public string CustomerAddress { get; set; }
    public string CustomerCity { get; set; }
    public int ShopId { get; set; }
    public string ShopName { get; set; }
    public int EmployeeId { get; set; }
    public string EmployeeName { get; set; }
}
