/*
 * MoneyDto: holds InterestRate, Symbol, Id, Exchange, Name, DecimalPlaces as the backend sends or
 * receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class MoneyDto
{
    public decimal InterestRate { get; set; }
    public string Symbol { get; set; }
    public int Id { get; set; }
    public decimal Exchange { get; set; }
    public string Name { get; set; }
    public int DecimalPlaces { get; set; }
}
