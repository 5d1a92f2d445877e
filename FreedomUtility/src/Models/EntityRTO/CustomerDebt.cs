/*
 * One customer with the company header and the accounts whose invoices are pending.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class CustomerDebt
{
    public string FullName { get; set; }
    public string Ruc { get; set; }
    public string Telephone { get; set; }
    public string City { get; set; }
    public string Address { get; set; }
    public string Branch { get; set; }
    public string Route { get; set; }
    public string Category { get; set; }
    public string CompanyName { get; set; }
    public string CompanyRuc { get; set; }
    public string CompanyAddress { get; set; }
    public List<CustomerDebtAccount> CustomerAccounts { get; set; } = [];
}
