using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>Pre-sales (sale orders) parked for later.</summary>
public interface IPreSaleRepository : IGenericRepository<PreSaleStore>
{
}
