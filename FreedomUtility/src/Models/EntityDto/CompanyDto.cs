/*
 * The company with its tax id and address. The session keeps a CompanyDto in its CompanyRTO, so
 * callers can cast the one to the other.
 */
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Utility.Models.EntityDto;

public class CompanyDto : CompanyRTO
{
    public string Ruc { get; set; }
    public string Address { get; set; }
}
