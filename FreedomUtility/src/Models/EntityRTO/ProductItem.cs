/*
 * ProductItem: holds CodeProvider, Barcode, GenericName, TenantId, Installment, PriceLevel,
 * QuantityPrice, Column and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityRTO;

public class ProductItem
{
    public string CodeProvider { get; set; }
    public string Barcode { get; set; }
    public string GenericName { get; set; }
    public int TenantId { get; set; }
    public int Installment { get; set; }
    public int PriceLevel { get; set; }
    public decimal QuantityPrice { get; set; }
    public int Column { get; set; }
    public DateTime Expiration { get; set; }
    public int Line { get; set; }
    public DateTime Manufactory { get; set; }
    public int SectorId { get; set; }
    public int Shelving { get; set; }
    public int ShopId { get; set; }
    public int Side { get; set; }
    public int CostPriceId { get; set; }
    public int StockId { get; set; }
    public string Lote { get; set; }
    public string Feature { get; set; }
    public string Advantage { get; set; }
    public string Benefit { get; set; }
    public decimal StockMin { get; set; }
    public decimal StockMax { get; set; }
    public decimal Weight { get; set; }
    public decimal ComissionSale { get; set; }
    public decimal QuantityBox { get; set; }
    public bool IsActive { get; set; }
    public decimal StockQuantity { get; set; }
    public bool PayTax { get; set; }
    public bool AlterStock { get; set; }
    public int BrandId { get; set; }
    public string BrandName { get; set; }
    public int GroupId { get; set; }
    public string GroupName { get; set; }
    public bool IsService { get; set; }
    public string MeasureName { get; set; }
    public int PackageId { get; set; }
    public string PackageName { get; set; }
    public int PriorityId { get; set; }
    public string PriorityName { get; set; }
    public bool ProCheck { get; set; }
    public string SectorName { get; set; }
    public int SourceId { get; set; }
    public string SourceName { get; set; }
    public int SubgroupId { get; set; }
    public string SubGroupName { get; set; }
    public bool Wholesaler { get; set; }
    public List<SalePriceRTO> Prices { get; set; }
    public string UrlPrimaryImage { get; set; }
    public double FractionalUnit { get; set; }
    public int MoneyId { get; set; }
    public int MeasureId { get; set; }
    public int Id { get; set; }
    public string Code { get; set; }
    public string Name { get; set; }
    public decimal TaxRate { get; set; }
    public decimal CostPrice { get; set; }
    public decimal MaxDiscount { get; set; }
    public decimal SalePrice { get; set; }
}
