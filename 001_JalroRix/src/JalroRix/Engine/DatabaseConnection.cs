using System.Data.Common;
using Microsoft.Data.Sqlite;

namespace JalroRix.Engine;

/// <summary>
/// A SQLite connection that takes the program's System.Data.SQLite-style strings as they are:
/// "Data Source" and "Password" are kept, and keys SQLite does not know here, such as "Version",
/// are dropped. A password opens the file through the SQLite3 Multiple Ciphers engine.
/// </summary>
internal sealed class DatabaseConnection : SqliteConnection
{
    internal DatabaseConnection(string connectionString) : base(Convert(connectionString)) { }

    private static string Convert(string connectionString)
    {
        var source = new DbConnectionStringBuilder { ConnectionString = connectionString };
        var target = new SqliteConnectionStringBuilder();
        foreach (string key in source.Keys)
        {
            if (key.Equals("data source", StringComparison.OrdinalIgnoreCase))
                target.DataSource = System.Convert.ToString(source[key]);
            else if (key.Equals("password", StringComparison.OrdinalIgnoreCase))
                target.Password = System.Convert.ToString(source[key]);
        }
        // Pooled handles keep files open after Dispose, which blocks replacing a game file.
        target.Pooling = false;
        return target.ToString();
    }
}
