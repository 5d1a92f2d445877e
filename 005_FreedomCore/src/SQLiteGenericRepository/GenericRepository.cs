using Freedom.Core.SQLiteRepositoryInterface;
using SQLite;

namespace Freedom.Core.SQLiteGenericRepository;

/// <summary>
/// Reads and writes the table of T in the local database file. Each call opens the file (creating
/// the folder and the table when missing) and closes it again.
/// </summary>
public class GenericRepository<T> : IGenericRepository<T> where T : new()
{
    private static SQLiteConnection Open()
    {
        Directory.CreateDirectory(Path.GetDirectoryName(SQLiteDatabase.FilePath)!);
        var connection = new SQLiteConnection(SQLiteDatabase.FilePath);
        connection.CreateTable<T>();
        return connection;
    }

    public IEnumerable<T> GetAll()
    {
        using var connection = Open();
        return connection.Table<T>().ToList();
    }

    public T? GetFirstOrDefault()
    {
        using var connection = Open();
        return connection.Table<T>().FirstOrDefault();
    }

    public int Insert(T entity)
    {
        using var connection = Open();
        return connection.Insert(entity);
    }

    public int Update(T entity)
    {
        using var connection = Open();
        return connection.Update(entity);
    }

    public int Delete(Guid id)
    {
        using var connection = Open();
        return connection.Delete<T>(id);
    }
}
