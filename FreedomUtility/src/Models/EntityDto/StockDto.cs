/*
 * StockDto: holds Column, TenantId, Expiration, Id, Line, Lote, Manufactory, ProductId and more as the
 * backend sends or receives it in JSON.
 */
using Freedom.Utility.Models.InterfaceEntity;

namespace Freedom.Utility.Models.EntityDto;

public class StockDto : IStock
{
    public int Column { get; set; }
    public int TenantId { get; set; }
    public DateTime Expiration { get; set; }
    public int Id { get; set; }
    public int Line { get; set; }
    public string Lote { get; set; }
    public DateTime Manufactory { get; set; }
    public int ProductId { get; set; }
    public int SectorId { get; set; }
    public int Shelving { get; set; }
    public int ShopId { get; set; }
    public int Side { get; set; }
    public decimal StockQuantity { get; set; }
}
