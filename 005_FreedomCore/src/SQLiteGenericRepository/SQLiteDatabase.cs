namespace Freedom.Core.SQLiteGenericRepository;

/// <summary>The one database file of the local store.</summary>
public static class SQLiteDatabase
{
    /// <summary>Under the program's local data folder; settable so tests use a file of their own.</summary>
    public static string FilePath { get; set; } = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Freedom", "Freedom.db3");
}
