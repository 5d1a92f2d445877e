/*
 * ExpressionProduct: the hand-written conversions of a product between the backend's RTO, the screens'
 * bind object and the DTO the backend receives, with the product's applies, drugs and ways of
 * administration as link DTOs.
 */
using Freedom.Frontend.Models.Bindable;
using Freedom.Utility.Models.EntityDto;
using Freedom.Utility.Models.EntityRTO;
using System.Globalization;

namespace Freedom.Core.Selector;

/// <summary>
/// The conversions are static delegates and methods. The delegate fields are public and writable,
/// so assigning one replaces that mapping for every caller.
/// </summary>
public static class ExpressionProduct
{
    /// <summary>
    /// Copies only the bind's product fields. The bind's display names, prices, stock and location
    /// fields are not copied. Id is copied as it is, so a new bind's 0 stays 0 in the DTO.
    /// </summary>
    public static Func<ProductBind, ProductDto> ToProductDto = p => new ProductDto
    {
        Code = p.Code,
        CodeProvider = p.CodeProvider,
        Barcode = p.Barcode,
        Name = p.Name,
        GenericName = p.GenericName,
        TenantId = p.TenantId,
        MoneyId = p.MoneyId,
        ShopId = p.ShopId,
        BrandId = p.BrandId,
        GroupId = p.GroupId,
        SubgroupId = p.SubgroupId,
        MeasureId = p.MeasureId,
        PackageId = p.PackageId,
        PriorityId = p.PriorityId,
        SourceId = p.SourceId,
        Feature = p.Feature,
        Advantage = p.Advantage,
        Benefit = p.Benefit,
        StockMin = p.StockMin,
        StockMax = p.StockMax,
        TaxRate = p.TaxRate,
        Weight = p.Weight,
        MaxDiscount = p.MaxDiscount,
        ComissionSale = p.ComissionSale,
        QuantityBox = p.QuantityBox,
        IsActive = p.IsActive,
        PayTax = p.PayTax,
        AlterStock = p.AlterStock,
        IsService = p.IsService,
        ProCheck = p.ProCheck,
        Wholesaler = p.Wholesaler,
        Id = p.Id
    };

    // The culture is the caller's fixed number format; the values are copied as they are.
    public static Func<ProductRTO, CultureInfo, ProductBind> ToProductBind = (p, culture) => new ProductBind
    {
        Code = p.Code,
        CodeProvider = p.CodeProvider,
        Barcode = p.Barcode,
        Name = p.Name,
        GenericName = p.GenericName,
        GroupName = p.GroupName,
        SubGroupName = p.SubGroupName,
        BrandName = p.BrandName,
        PackageName = p.PackageName,
        SourceName = p.SourceName,
        MeasureName = p.MeasureName,
        PriorityName = p.PriorityName,
        Weight = p.Weight,
        StockMin = p.StockMin,
        StockMax = p.StockMax,
        TaxRate = p.TaxRate,
        MaxDiscount = p.MaxDiscount,
        ComissionSale = p.ComissionSale,
        QuantityBox = p.QuantityBox,
        Wholesaler = p.Wholesaler,
        PayTax = p.PayTax,
        IsActive = p.IsActive,
        ProCheck = p.ProCheck,
        IsService = p.IsService,
        AlterStock = p.AlterStock,
        MoneyId = p.MoneyId,
        ShopId = p.ShopId,
        CostPrice = p.CostPrice,
        SalePrice = p.SalePrice,
        StockQuantity = p.StockQuantity,
        Expiration = p.Expiration,
        SectorId = p.SectorId,
        Shelving = p.Shelving,
        Side = p.Side,
        Column = p.Column,
        Line = p.Line,
        UrlPrimaryImage = p.UrlPrimaryImage,
        TenantId = p.TenantId,
        Lote = p.Lote,
        Manufactory = p.Manufactory,
        Id = p.Id
    };

    /// <summary>
    /// Builds one link per apply, each with the given productId and that apply's Id. An empty list
    /// gives an empty list, a null list throws from Select, and duplicates are kept as separate
    /// links. Example: applies with Ids 4 and 9 and productId 12 give links (12,4) and (12,9).
    /// </summary>
    public static List<ProductApplyDto> ToProductApplies(List<ApplyBind> applies, int productId) =>
        applies.Select(x => new ProductApplyDto { ProductId = productId, ApplyId = x.Id }).ToList();

    /// <summary>
    /// Uses the same pattern for drugs: order and duplicates follow the input list. Every link gets
    /// the same productId, so a product still at Id 0 gives links with ProductId 0.
    /// </summary>
    public static List<ProductDrugDto> ToProductDrugs(List<DrugBind> drugs, int productId) =>
        drugs.Select(x => new ProductDrugDto { ProductId = productId, DrugId = x.Id }).ToList();

    /// <summary>
    /// Uses the same pattern for ways of administration. A new list is built on each call, so later
    /// edits to the input list do not change the result.
    /// </summary>
    public static List<ProductWayAdminDto> ToProductWayAdmin(List<WayAdminBind> wayAdmins, int productId) =>
        wayAdmins.Select(x => new ProductWayAdminDto { ProductId = productId, WayAdminId = x.Id }).ToList();
}
