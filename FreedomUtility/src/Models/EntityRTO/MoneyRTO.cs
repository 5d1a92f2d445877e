/*
 * A currency: name, symbol, decimal places, exchange rate and the default loan interest rate.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class MoneyRTO
{
    public int Id { get; set; }
    public string Name { get; set; }
    public string Symbol { get; set; }
    public int DecimalPlaces { get; set; }
    public decimal Exchange { get; set; }
    public decimal InterestRate { get; set; }
}
