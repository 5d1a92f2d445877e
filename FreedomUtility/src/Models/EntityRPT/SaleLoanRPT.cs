/*
 * One loan sale as its information document prints it: the sale header fields, start date, interest
 * type and term type codes (TypeOfInterestEnum, TimeIntervalEnum), credit officer, rate, number of
 * instalments, the capital, interest and total amounts and the instalment schedule.
 */
using Freedom.Utility.Models.EntityRTO;

namespace Freedom.Utility.Models.EntityRPT;

public class SaleLoanRPT
{
    public int Id { get; set; }
    public string CompanyName { get; set; }
    public string CompanyAddress { get; set; }
    public string CompanyCity { get; set; }
    public string CompanyCountry { get; set; }
    public string CompanyPhoneNumber { get; set; }
    public string ShopName { get; set; }
    public string BoxName { get; set; }
    public string OperationTypeName { get; set; }
    public string MoneyName { get; set; }
    public string UserName { get; set; }
    public string CustomerName { get; set; }
    public string CustomerRuc { get; set; }
    public int CustomerAccountId { get; set; }
    public string CustomerAddress { get; set; }
    public string CustomerPhone { get; set; }
    public int DecimalPlaces { get; set; }
    public DateTime SalesDate { get; set; }
    public DateTime StartDate { get; set; }
    public int InterestType { get; set; }
    public int TypesOfTerm { get; set; }
    public string EmployeeName { get; set; }
    public decimal InterestRate { get; set; }
    public int NumberInstallment { get; set; }
    public decimal TotalCapital { get; set; }
    public decimal TotalInterest { get; set; }
    public decimal TotalAmount { get; set; }
    public List<SaleFeesRTO> SaleFeesRTOs { get; set; } = [];
}
