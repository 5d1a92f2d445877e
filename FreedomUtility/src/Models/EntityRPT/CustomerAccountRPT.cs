/*
 * One customer account in the customer debt report: number, name, currency, expiry and the
 * instalments it owes.
 */
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Utility.Models.EntityRPT;

public class CustomerAccountRPT
{
    public int AccountNum { get; set; }
    public string Name { get; set; }
    public string MoneyName { get; set; }
    public DateTime EndDate { get; set; }
    public List<SaleFeesRTO> SaleFees { get; set; } = [];
}
