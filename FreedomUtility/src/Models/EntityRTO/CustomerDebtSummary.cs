/*
 * One customer's total debt on sales and on pre-sales, in one currency.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class CustomerDebtSummary
{
    public string Ruc { get; set; }
    public string FullName { get; set; }
    public string Telephone { get; set; }
    public string Address { get; set; }
    public string City { get; set; }
    public int DecimalPlaces { get; set; }
    public string MoneyName { get; set; }
    public decimal TotalPreSaleDebt { get; set; }
    public decimal TotalDebt { get; set; }
}
