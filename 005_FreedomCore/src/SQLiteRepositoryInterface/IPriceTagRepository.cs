using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>Price tag lists kept for later.</summary>
public interface IPriceTagRepository : IGenericRepository<PriceTagStore>
{
}
