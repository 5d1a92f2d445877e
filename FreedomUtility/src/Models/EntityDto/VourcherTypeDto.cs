/*
 * VourcherTypeDto: holds Id, CodeSET as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class VourcherTypeDto
{
    public int Id { get; set; }
    public string CodeSET { get; set; }
}
