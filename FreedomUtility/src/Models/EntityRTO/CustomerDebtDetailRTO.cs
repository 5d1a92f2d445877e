/*
 * CustomerDebtDetailRTO: holds ImputValue, Balance, InterestOnArrears, Invoice, Id as the backend
 * sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class CustomerDebtDetailRTO
{
    public decimal ImputValue { get; set; }
    public decimal Balance { get; set; }
    public decimal InterestOnArrears { get; set; }
    public long? Invoice { get; set; }
    public int Id { get; set; }
}
