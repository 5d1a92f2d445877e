/*
 * OperationTypeRTO: holds Name, Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class OperationTypeRTO
{
    public string Name { get; set; }
    public int Id { get; set; }
}
