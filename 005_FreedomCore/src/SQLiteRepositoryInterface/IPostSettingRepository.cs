using Freedom.Frontend.Models.SqliteModels;

namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>The POS setting of this machine (one row).</summary>
public interface IPostSettingRepository : IGenericRepository<PosSetting>
{
}
