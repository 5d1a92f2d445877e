/*
 * OperationTypeDto: holds Name, Id as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class OperationTypeDto
{
    public string Name { get; set; }
    public int Id { get; set; }
}
