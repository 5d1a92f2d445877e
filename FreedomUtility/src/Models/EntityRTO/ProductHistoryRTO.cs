/*
 * ProductHistoryRTO as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ProductHistoryRTO
{
}
