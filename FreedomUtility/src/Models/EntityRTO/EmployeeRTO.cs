/*
 * An employee, such as the seller or credit officer of a sale.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class EmployeeRTO
{
    public int Id { get; set; }
    public string Name { get; set; }
}
