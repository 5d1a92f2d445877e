/*
 * TaxPayerStatusDto: holds Id, NameSET as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class TaxPayerStatusDto
{
    public int Id { get; set; }
    public string NameSET { get; set; }
}
