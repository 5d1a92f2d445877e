/*
 * One customer in the customer debt report: identity, address, route and category, and the
 * accounts that owe.
 */
namespace Freedom.Utility.Models.EntityRPT;

public class CustomerDebtRPT
{
    public string FullName { get; set; }
    public string Ruc { get; set; }
    public string Address { get; set; }
    public string City { get; set; }
    public string Route { get; set; }
    public string Category { get; set; }
    public List<CustomerAccountRPT> CustomerAccounts { get; set; } = [];
}
