using System.Reflection;
using JalroRix.Engine;
using Microsoft.Data.Sqlite;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace JalroRix.Tests;

/// <summary>
/// A fresh program folder for one test: AppPaths points at it, db.db3 is made by
/// FirstRunDatabaseSetup, and the preferences start from defaults.
/// </summary>
internal sealed class TestRoot : IDisposable
{
    internal string Path { get; } = Directory.CreateTempSubdirectory("jalrorix-").FullName;

    internal TestRoot()
    {
        AppPaths.OverrideRootForTesting(Path);
        AppPaths.OverridePreferencesFileForTesting(System.IO.Path.Combine(Path, "prefs", "host-preferences.json"));
        ReloadPreferences();
        FirstRunDatabaseSetup.Ensure(Path);
    }

    /// <summary>Forgets the loaded preferences, so the next read loads the file again.</summary>
    internal static void ReloadPreferences() =>
        typeof(HostPreferencesStore).GetField("_current", BindingFlags.NonPublic | BindingFlags.Static)!.SetValue(null, null);

    internal static string QuestionPassword => (string)typeof(QuestionRepository)
        .GetField("QuestionPassword", BindingFlags.NonPublic | BindingFlags.Static)!.GetRawConstantValue()!;

    /// <summary>
    /// Writes GarriVia.db3, encrypted with the program's own password, holding the given rows
    /// (id, rank, question_type, image_name, mp3_name, video_name).
    /// </summary>
    internal void WriteQuestions(params (int Id, int Rank, string Type, string Image, string Audio, string Video)[] rows)
    {
        using var connection = new DatabaseConnection($"Data Source={AppPaths.QuestionDatabase};Version=3;Password={QuestionPassword};");
        connection.Open();
        Run(connection, """
            CREATE TABLE data (id TEXT, question TEXT, category TEXT, a1 TEXT, a2 TEXT, a3 TEXT, a4 TEXT,
                question_type TEXT, image_name TEXT, mp3_name TEXT, video_name TEXT, notes TEXT, fun_fact TEXT,
                rank TEXT, used INTEGER DEFAULT 0, date_used TEXT DEFAULT '')
            """);
        foreach (var row in rows)
            Run(connection, """
                INSERT INTO data (id,question,category,a1,a2,a3,a4,question_type,image_name,mp3_name,video_name,notes,fun_fact,rank)
                VALUES (@id,'Question '||@id,'Category','Wrong 1','Wrong 2','Wrong 3','Right '||@id,@type,@image,@audio,@video,'Notes','Fact',@rank)
                """, ("@id", row.Id.ToString()), ("@type", row.Type), ("@image", row.Image), ("@audio", row.Audio),
                ("@video", row.Video), ("@rank", row.Rank.ToString()));
    }

    /// <summary>Four standard and one Ante Up question for each round, and two tiebreakers.</summary>
    internal void WriteGame(int rounds)
    {
        var rows = new List<(int, int, string, string, string, string)>();
        for (var round = 1; round <= rounds; round++)
        {
            for (var q = 1; q <= 4; q++) rows.Add((round * 10 + q, round, "", "", "", ""));
            rows.Add((round * 10 + 5, round, "bonus", "", "", ""));
        }
        rows.Add((901, 0, "tiebreaker", "", "", ""));
        rows.Add((902, 0, "tiebreaker", "", "", ""));
        WriteQuestions(rows.ToArray());
    }

    internal static void Run(SqliteConnection connection, string sql, params (string Name, object Value)[] parameters)
    {
        using var command = new SqliteCommand(sql, connection);
        foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
        command.ExecuteNonQuery();
    }

    /// <summary>Runs SQL against db.db3 and returns the first column of the first row.</summary>
    internal static object? Runtime(string sql, params (string Name, object Value)[] parameters)
    {
        using var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;");
        connection.Open();
        using var command = new SqliteCommand(sql, connection);
        foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
        return command.ExecuteScalar();
    }

    public void Dispose()
    {
        try { Directory.Delete(Path, true); } catch (IOException) { }
    }
}
