/*
 * AlterStockDto: holds Manufactory, Expiration, AlterDate, Column, TenantId, Line, Lote, NoteReason
 * and more as the backend sends or receives it in JSON.
 */
namespace Freedom.Utility.Models.EntityDto;

public class AlterStockDto
{
    public DateTime Manufactory { get; set; }
    public DateTime Expiration { get; set; }
    public DateTime AlterDate { get; set; }
    public int Column { get; set; }
    public int TenantId { get; set; }
    public int Line { get; set; }
    public string Lote { get; set; }
    public string NoteReason { get; set; }
    public int ProductId { get; set; }
    public int SectorId { get; set; }
    public int Shelving { get; set; }
    public int Side { get; set; }
    public int ShopId { get; set; }
    public Guid UserId { get; set; }
    public decimal Increase { get; set; }
    public decimal Decrease { get; set; }
    public string SettingType { get; set; }
}
