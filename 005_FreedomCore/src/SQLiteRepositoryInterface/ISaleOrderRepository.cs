using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>Sale orders parked by the sale-order screen; they share the pre-sale table.</summary>
public interface ISaleOrderRepository : IGenericRepository<SaleOrderStore>
{
}
