using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>The update addresses (one row).</summary>
public interface IApiUrlBaseRepository : IGenericRepository<ApiUrlBase>
{
}
