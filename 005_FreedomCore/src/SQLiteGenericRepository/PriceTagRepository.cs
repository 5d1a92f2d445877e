/*
 * Keeps PriceTagStore rows in the local file through GenericRepository, adding nothing.
 */
using Freedom.Core.SQLiteRepositoryInterface;
using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteGenericRepository;

public class PriceTagRepository : GenericRepository<PriceTagStore>, IPriceTagRepository
{
}
