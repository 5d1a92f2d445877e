namespace Freedom.Core.SQLiteRepositoryInterface;

/// <summary>A table of the local store whose rows are keyed by a Guid.</summary>
public interface IGenericRepository<T>
{
    IEnumerable<T> GetAll();
    T? GetFirstOrDefault();
    /// <returns>The number of rows written.</returns>
    int Insert(T entity);
    /// <returns>The number of rows written.</returns>
    int Update(T entity);
    /// <returns>The number of rows deleted.</returns>
    int Delete(Guid id);
}
