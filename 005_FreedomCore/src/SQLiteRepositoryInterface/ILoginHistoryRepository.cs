using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>Past logins, offered again on the login screen.</summary>
public interface ILoginHistoryRepository : IGenericRepository<LoginHistory>
{
}
