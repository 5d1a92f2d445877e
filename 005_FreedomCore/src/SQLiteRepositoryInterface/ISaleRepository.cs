using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>Sales parked on the sale screens.</summary>
public interface ISaleRepository : IGenericRepository<SaleStore>
{
}
