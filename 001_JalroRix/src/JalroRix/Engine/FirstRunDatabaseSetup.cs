using System.IO;
using Microsoft.Data.Sqlite;

namespace JalroRix.Engine;

/// <summary>
/// Creates db.db3 with the teams, rounds and results tables on a first run. An existing file keeps
/// its rows; only tables it lacks are added.
/// </summary>
internal static class FirstRunDatabaseSetup
{
    internal static void Ensure(string folder)
    {
        Directory.CreateDirectory(folder);
        using var connection = new DatabaseConnection($"Data Source={Path.Combine(folder, "db.db3")};Version=3;");
        connection.Open();
        using var command = new SqliteCommand("""
            CREATE TABLE IF NOT EXISTS Teams (
                TeamID TEXT PRIMARY KEY, TeamName TEXT NOT NULL, TeamNumber INTEGER NOT NULL DEFAULT 0,
                TeamNumberPlayers INTEGER NOT NULL DEFAULT 0, TeamHide INTEGER NOT NULL DEFAULT 0,
                TeamAddBonus INTEGER NOT NULL DEFAULT 0, LeagueNumber INTEGER NOT NULL DEFAULT 0);
            CREATE TABLE IF NOT EXISTS Rounds (
                RoundID TEXT PRIMARY KEY, RoundName TEXT NOT NULL, RoundNumber INTEGER NOT NULL DEFAULT 0,
                MaxScore INTEGER NOT NULL DEFAULT 0, CorrectAnswer TEXT NOT NULL DEFAULT '');
            CREATE TABLE IF NOT EXISTS Results (
                TeamID TEXT NOT NULL, RoundID TEXT NOT NULL, Score INTEGER NOT NULL DEFAULT 0,
                Answer TEXT NOT NULL DEFAULT '', Joker INTEGER NOT NULL DEFAULT 0);
            """, connection);
        command.ExecuteNonQuery();
    }
}
