/*
 * ProductDto: holds Code, CodeProvider, Barcode, Name, GenericName, TenantId, MoneyId, ShopId and more
 * as the backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

/// <summary>
/// Implements IProduct, so code written against that interface can take this type. Each property is
/// a plain auto-property with no checks, so any value passes through unchanged, including a
/// negative number or null.
/// </summary>
public class ProductDto : IProduct
{
    public string Code { get; set; }
    public string CodeProvider { get; set; }
    public string Barcode { get; set; }
    public string Name { get; set; }
    public string GenericName { get; set; }
    public int TenantId { get; set; }
    public int MoneyId { get; set; }
    public int ShopId { get; set; }
    public int BrandId { get; set; }
    public int GroupId { get; set; }
    public int SubgroupId { get; set; }
    public int MeasureId { get; set; }
    public int PackageId { get; set; }
    public int PriorityId { get; set; }
    public int SourceId { get; set; }
    public string Feature { get; set; }
    public string Advantage { get; set; }
    public string Benefit { get; set; }
    public decimal StockMin { get; set; }
    public decimal StockMax { get; set; }
    public decimal TaxRate { get; set; }
    public decimal Weight { get; set; }
    public decimal MaxDiscount { get; set; }
    public decimal ComissionSale { get; set; }
    public decimal QuantityBox { get; set; }
    public bool IsActive { get; set; }
    public bool PayTax { get; set; }
    public bool AlterStock { get; set; }
    public bool IsService { get; set; }
    public bool ProCheck { get; set; }
    public bool Wholesaler { get; set; }
    /// <summary>
    /// The three link lists have no initializer, so they stay null unless assigned or filled by
    /// deserialization; check for null before enumerating them. Each element pairs a ProductId with
    /// one other id.
    /// </summary>
    public List<ProductApplyDto> ProductApplies { get; set; }
    public List<ProductDrugDto> ProductDrugs { get; set; }
    public List<ProductWayAdminDto> ProductWayAdmins { get; set; }
    public int Id { get; set; }
    /// <summary>
    /// Stocks, CostPrices and SalePrices are typed as ICollection, so any collection type can be
    /// assigned; like the lists above, they are null by default.
    /// </summary>
    public ICollection<StockDto> Stocks { get; set; }
    public ICollection<CostPriceDto> CostPrices { get; set; }
    public ICollection<SalePriceDto> SalePrices { get; set; }
}
