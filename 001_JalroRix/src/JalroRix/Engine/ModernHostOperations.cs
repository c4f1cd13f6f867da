using System.Text.Json;
using Microsoft.Data.Sqlite;
using Preferences;

namespace JalroRix.Engine;

/// <summary>
/// Runs the teams, event/venue and scoring commands on db.db3 and the host preferences.
/// </summary>
internal static class ModernHostOperations
{
    internal sealed record TeamRow(string Id, string Name, int Number, int Players, bool Hidden, bool AddBonus, int LeagueNumber);

    internal sealed record TeamsState(TeamRow[] Teams, string[] TeamNames, int NextTeamNumber, bool EventVenueReady);

    internal sealed record EventState(string[] HostNames, string[] EventNames, string[] VenueNames, string[] RegionNames,
        string SelectedEvent, string SelectedVenue, string SelectedRegion, string SelectedHost);

    /// <summary>One team's line for one round: the round's score, the game total and the entered answer.</summary>
    internal sealed record ScoreRow(string TeamId, int TeamNumber, string TeamName, int RoundScore, int TotalScore,
        string Answer, bool Entered, int BonusScore, bool WordBonusApplied, bool AnswerCorrect);

    internal sealed record ScoresState(string[] Rounds, string SelectedRound, int PointValue, bool IsBonus,
        string CorrectAnswer, ScoreRow[] Scores);

    /// <summary>
    /// Results rows outside the game's rounds: score corrections, and the word bonus of each team
    /// marked AddBonus. They count in the totals but in no round's answers or wagers.
    /// </summary>
    private const string CorrectionRound = "correction";
    private const string WordBonusRound = "word-bonus";
    private const int WordBonus = 25;
    /// <summary>Joker results count double, as ResultTransferService totals them.</summary>
    private const string Points = "CASE WHEN r.Joker=1 THEN CAST(r.Score AS INTEGER)*2 ELSE CAST(r.Score AS INTEGER) END";
    private static readonly JsonSerializerOptions Json = new() { PropertyNameCaseInsensitive = true };

    private sealed record TeamRequest(string? Id, string? Name, int Number, int Players, bool Hidden, bool Bonus, int LeagueNumber);
    private sealed record EventRequest(string[]? Hosts, string[]? Venues, string[]? Regions,
        string? SelectedHost, string? SelectedVenue, string? SelectedRegion);
    private sealed record ScoreRequest(string? Round, string? TeamId, string? Answer, int Score);
    private sealed record BonusRequest(string? Round, ScoreRequest[]? Scores);
    private sealed record CorrectionRequest(string? TeamId, int Amount);
    private sealed record RoundRequest(string? Round);
    /// <summary>CorrectAnswer and Points stay empty until the round's question is loaded.</summary>
    private sealed record Round(string Id, string Name, int Points, string CorrectAnswer)
    {
        internal bool IsBonus => Name.EndsWith("-Bonus", StringComparison.Ordinal);
    }

    internal static TeamsState CaptureTeams()
    {
        var teams = new List<TeamRow>();
        using (var connection = OpenRuntime())
        using (var command = new SqliteCommand(
            "SELECT TeamID,TeamName,TeamNumber,TeamNumberPlayers,TeamHide,TeamAddBonus,LeagueNumber FROM Teams ORDER BY TeamNumber,TeamName",
            connection))
        using (var reader = command.ExecuteReader())
            while (reader.Read())
                teams.Add(new TeamRow(reader.GetString(0), reader.GetString(1), reader.GetInt32(2), reader.GetInt32(3),
                    reader.GetInt32(4) != 0, reader.GetInt32(5) != 0, reader.GetInt32(6)));
        var preferences = HostPreferencesStore.Current;
        // The event is fixed, so host and venue are what remain to be set before teams are entered.
        return new TeamsState(teams.ToArray(), new PreferenceCompatibility().team_name_text.Cast<string>().ToArray(),
            teams.Count == 0 ? 1 : teams.Max(team => team.Number) + 1,
            !string.IsNullOrWhiteSpace(preferences.SelectedHost) && !string.IsNullOrWhiteSpace(preferences.SelectedVenue));
    }

    internal static void AddTeam(string? json) => SaveTeam("""
        INSERT INTO Teams (TeamID,TeamName,TeamNumber,TeamNumberPlayers,TeamHide,TeamAddBonus,LeagueNumber)
        VALUES (@id,@name,@number,@players,@hidden,@bonus,@league)
        """, Read<TeamRequest>(json) with { Id = Guid.NewGuid().ToString("N") });

    internal static void UpdateTeam(string? json) => SaveTeam("""
        UPDATE Teams SET TeamName=@name,TeamNumber=@number,TeamNumberPlayers=@players,TeamHide=@hidden,
            TeamAddBonus=@bonus,LeagueNumber=@league WHERE TeamID=@id
        """, Read<TeamRequest>(json));

    private static void SaveTeam(string sql, TeamRequest team)
    {
        using var connection = OpenRuntime();
        Execute(connection, sql, ("@id", team.Id ?? string.Empty), ("@name", team.Name?.Trim() ?? string.Empty),
            ("@number", team.Number), ("@players", team.Players), ("@hidden", team.Hidden ? 1 : 0),
            ("@bonus", team.Bonus ? 1 : 0), ("@league", team.LeagueNumber));
        SyncWordBonus(connection);
    }

    /// <summary>The team's results go with it.</summary>
    internal static void DeleteTeam(string? json)
    {
        using var connection = OpenRuntime();
        Execute(connection, "DELETE FROM Results WHERE TeamID=@id; DELETE FROM Teams WHERE TeamID=@id",
            ("@id", Read<TeamRequest>(json).Id ?? string.Empty));
    }

    internal static void AddTeamLibraryName(string? name)
    {
        var settings = new PreferenceCompatibility();
        settings.team_name_text.Add(name?.Trim() ?? string.Empty);
        settings.Save();
    }

    /// <summary>Removes the name ignoring case.</summary>
    internal static void RemoveTeamLibraryName(string? name)
    {
        var settings = new PreferenceCompatibility();
        foreach (var saved in settings.team_name_text.Cast<string>()
                     .Where(saved => string.Equals(saved, name?.Trim(), StringComparison.OrdinalIgnoreCase)).ToArray())
            settings.team_name_text.Remove(saved);
        settings.Save();
    }

    /// <summary>
    /// The event list is the fixed one of PreferenceCompatibility, which is never saved; its first
    /// name is the selected event.
    /// </summary>
    internal static EventState CaptureEvent()
    {
        var settings = new PreferenceCompatibility();
        var preferences = HostPreferencesStore.Current;
        var events = settings.event_name_text.Cast<string>().ToArray();
        return new EventState(HostPreferencesStore.Normalize(preferences.HostNames), events,
            settings.venue_name_text.Cast<string>().ToArray(), settings.region_name_text.Cast<string>().ToArray(),
            events.FirstOrDefault() ?? string.Empty, preferences.SelectedVenue, preferences.SelectedRegion,
            preferences.SelectedHost);
    }

    internal static void SaveEvent(string? json)
    {
        var request = Read<EventRequest>(json);
        var settings = new PreferenceCompatibility();
        settings.venue_name_text.Clear();
        settings.venue_name_text.AddRange(HostPreferencesStore.Normalize(request.Venues ?? []));
        settings.region_name_text.Clear();
        settings.region_name_text.AddRange(HostPreferencesStore.Normalize(request.Regions ?? []));
        var preferences = HostPreferencesStore.Current;
        preferences.HostNames = HostPreferencesStore.Normalize(request.Hosts ?? []).ToList();
        preferences.SelectedHost = request.SelectedHost?.Trim() ?? string.Empty;
        preferences.SelectedVenue = request.SelectedVenue?.Trim() ?? string.Empty;
        preferences.SelectedRegion = request.SelectedRegion?.Trim() ?? string.Empty;
        settings.Save();
    }

    /// <summary>
    /// Without a known round name, the loaded question's round is shown, or else the first round.
    /// Hidden teams are left out, so their scores show neither here nor on the scoreboard.
    /// </summary>
    internal static ScoresState CaptureScores(Main main, string? roundName = null)
    {
        using var connection = OpenRuntime();
        SyncWordBonus(connection);
        var rounds = ReadRounds(connection);
        var round = rounds.FirstOrDefault(item => item.Name == roundName)
            ?? rounds.FirstOrDefault(item => item.Name == LoadedRoundName(main))
            ?? rounds.FirstOrDefault();
        var scores = new List<ScoreRow>();
        using (var command = new SqliteCommand($"""
            SELECT t.TeamID,t.TeamNumber,t.TeamName,t.TeamAddBonus,
                (SELECT COALESCE(SUM({Points}),0) FROM Results r WHERE r.TeamID=t.TeamID AND r.RoundID=@round) AS RoundScore,
                (SELECT COALESCE(SUM({Points}),0) FROM Results r WHERE r.TeamID=t.TeamID) AS TotalScore,
                (SELECT r.Answer FROM Results r WHERE r.TeamID=t.TeamID AND r.RoundID=@round ORDER BY r.rowid DESC LIMIT 1) AS Answer,
                (SELECT r.Score FROM Results r WHERE r.TeamID=t.TeamID AND r.RoundID=@round ORDER BY r.rowid DESC LIMIT 1) AS Entry
            FROM Teams t WHERE t.TeamHide=0 ORDER BY t.TeamNumber,t.TeamName
            """, connection))
        {
            command.Parameters.AddWithValue("@round", round?.Id ?? string.Empty);
            using var reader = command.ExecuteReader();
            while (reader.Read())
            {
                var entered = !reader.IsDBNull(6);
                var entry = entered ? reader.GetInt32(7) : 0;
                // An answer is credited when it scored; an Ante Up wager when it is positive.
                scores.Add(new ScoreRow(reader.GetString(0), reader.GetInt32(1), reader.GetString(2), reader.GetInt32(4),
                    reader.GetInt32(5), entered ? reader.GetString(6) : string.Empty, entered,
                    round?.IsBonus == true ? entry : 0, reader.GetInt32(3) != 0, entry > 0));
            }
        }
        return new ScoresState(rounds.Select(item => item.Name).ToArray(), round?.Name ?? string.Empty, round?.Points ?? 0,
            round?.IsBonus == true, round?.CorrectAnswer ?? string.Empty, scores.ToArray());
    }

    /// <summary>
    /// The score payloads carry the round as JSON (an object, or an array of objects for
    /// corrections); request_scores sends the bare round name.
    /// </summary>
    internal static string RequestedRound(string? json)
    {
        var text = json?.Trim() ?? string.Empty;
        var round = text.StartsWith('{') ? Read<RoundRequest>(text).Round
            : text.StartsWith('[') ? Read<RoundRequest[]>(text).FirstOrDefault()?.Round
            : text;
        return round?.Trim() ?? string.Empty;
    }

    /// <summary>
    /// Scores a letter against the round's correct answer: the round's points when it matches, 0
    /// otherwise. It replaces the team's earlier entry for the round.
    /// </summary>
    internal static void EnterAnswer(Main main, string json)
    {
        var request = Read<ScoreRequest>(json);
        using var connection = OpenRuntime();
        var round = FindRound(connection, request.Round);
        if (round.CorrectAnswer.Length == 0)
            throw new InvalidOperationException($"Load the question of {round.Name} before entering its answers.");
        var answer = request.Answer?.Trim().ToUpperInvariant() ?? string.Empty;
        ReplaceResult(connection, request.TeamId, round.Id,
            string.Equals(answer, round.CorrectAnswer, StringComparison.OrdinalIgnoreCase) ? round.Points : 0, answer);
    }

    internal static void ClearAnswer(string json)
    {
        var request = Read<ScoreRequest>(json);
        using var connection = OpenRuntime();
        Execute(connection, "DELETE FROM Results WHERE TeamID=@team AND RoundID=@round",
            ("@team", request.TeamId ?? string.Empty), ("@round", FindRound(connection, request.Round).Id));
    }

    /// <summary>One team's Ante Up result: the wager it won (positive) or lost (negative).</summary>
    internal static void ApplyBonus(string json)
    {
        var request = Read<ScoreRequest>(json);
        using var connection = OpenRuntime();
        ReplaceResult(connection, request.TeamId, FindRound(connection, request.Round).Id, request.Score, string.Empty);
    }

    internal static string ApplyBonusAll(string? json)
    {
        var request = Read<BonusRequest>(json);
        using var connection = OpenRuntime();
        var round = FindRound(connection, request.Round);
        foreach (var score in request.Scores ?? [])
            ReplaceResult(connection, score.TeamId, round.Id, score.Score, string.Empty);
        return round.Name;
    }

    /// <summary>Each amount is added to the team's total, on top of earlier corrections.</summary>
    internal static void ApplyScoreCorrectionsAll(string json)
    {
        using var connection = OpenRuntime();
        foreach (var correction in Read<CorrectionRequest[]>(json))
            Execute(connection, "INSERT INTO Results (TeamID,RoundID,Score,Answer,Joker) VALUES (@team,@round,@score,'',0)",
                ("@team", correction.TeamId ?? string.Empty), ("@round", CorrectionRound), ("@score", correction.Amount));
    }

    /// <summary>The final Ante Up round is the bonus round of the game's last round.</summary>
    internal static bool IsFinalAnteUpRound(Main main, string round)
    {
        using var connection = OpenRuntime();
        return ReadRounds(connection).LastOrDefault() is { IsBonus: true } last && last.Name == round;
    }

    /// <summary>Opening db.db3 adds the columns that a file of an older version lacks, LeagueNumber among them.</summary>
    internal static void EnsureTeamLeagueNumberColumn() => OpenRuntime().Dispose();

    private static DatabaseConnection OpenRuntime()
    {
        var connection = new DatabaseConnection($"Data Source={AppPaths.RuntimeDatabase};Version=3;");
        connection.Open();
        AddMissingColumn(connection, "Teams", "LeagueNumber", "INTEGER NOT NULL DEFAULT 0");
        AddMissingColumn(connection, "Rounds", "CorrectAnswer", "TEXT NOT NULL DEFAULT ''");
        return connection;
    }

    private static void AddMissingColumn(SqliteConnection connection, string table, string column, string definition)
    {
        using var command = new SqliteCommand("SELECT COUNT(*) FROM pragma_table_info(@table) WHERE name=@column", connection);
        command.Parameters.AddWithValue("@table", table);
        command.Parameters.AddWithValue("@column", column);
        if (Convert.ToInt32(command.ExecuteScalar()) == 0)
            Execute(connection, $"ALTER TABLE {table} ADD COLUMN {column} {definition}");
    }

    /// <summary>Rounds in game order: "Round 1-1" to "Round 1-4", then "Round 1-Bonus".</summary>
    private static List<Round> ReadRounds(SqliteConnection connection)
    {
        var rounds = new List<Round>();
        using var command = new SqliteCommand(
            "SELECT RoundID,RoundName,MaxScore,CorrectAnswer FROM Rounds ORDER BY RoundNumber,RoundName", connection);
        using var reader = command.ExecuteReader();
        while (reader.Read())
            rounds.Add(new Round(reader.GetString(0), reader.GetString(1), reader.GetInt32(2), reader.GetString(3)));
        return rounds;
    }

    private static Round FindRound(SqliteConnection connection, string? name) =>
        ReadRounds(connection).FirstOrDefault(round => round.Name == name?.Trim())
        ?? throw new InvalidOperationException($"'{name}' is not a round of the current game.");

    private static string LoadedRoundName(Main main) =>
        QuestionStatsTracker.CurrentRoundName(false, main.CurrentRound, ActiveQuestion.Number, main.BonusQuestion);

    /// <summary>
    /// Keeps the loaded question's points and correct letter on its round when it is loaded, so
    /// answers of that round can be scored after later questions. A tiebreaker has no round.
    /// </summary>
    internal static void RecordLoadedQuestion(Main main)
    {
        if (main.TiebreakerActive) return;
        using var connection = OpenRuntime();
        Execute(connection, "UPDATE Rounds SET MaxScore=@points,CorrectAnswer=@answer WHERE RoundName=@round",
            ("@points", ActiveQuestion.PointValue), ("@answer", ActiveQuestion.CorrectLetter), ("@round", LoadedRoundName(main)));
    }

    /// <summary>
    /// One entry per team and round, so the newest row that AnswerDistribution and
    /// WagerDistribution read is also the only one that the totals count.
    /// </summary>
    private static void ReplaceResult(SqliteConnection connection, string? teamId, string roundId, int score, string answer) =>
        Execute(connection, """
            DELETE FROM Results WHERE TeamID=@team AND RoundID=@round;
            INSERT INTO Results (TeamID,RoundID,Score,Answer,Joker) VALUES (@team,@round,@score,@answer,0)
            """, ("@team", teamId ?? string.Empty), ("@round", roundId), ("@score", score), ("@answer", answer));

    /// <summary>
    /// A new game clears Results, so the word bonus rows are brought back in line with the teams
    /// whenever teams are saved or scores are read.
    /// </summary>
    private static void SyncWordBonus(SqliteConnection connection) =>
        Execute(connection, """
            DELETE FROM Results WHERE RoundID=@bonus AND TeamID NOT IN (SELECT TeamID FROM Teams WHERE TeamAddBonus=1);
            INSERT INTO Results (TeamID,RoundID,Score,Answer,Joker)
                SELECT t.TeamID,@bonus,@points,'',0 FROM Teams t WHERE t.TeamAddBonus=1
                AND NOT EXISTS (SELECT 1 FROM Results r WHERE r.TeamID=t.TeamID AND r.RoundID=@bonus)
            """, ("@bonus", WordBonusRound), ("@points", WordBonus));

    private static T Read<T>(string? json) =>
        JsonSerializer.Deserialize<T>(string.IsNullOrWhiteSpace(json) ? "null" : json, Json)
        ?? throw new InvalidOperationException("The request carried no data.");

    private static void Execute(SqliteConnection connection, string sql, params (string Name, object Value)[] parameters)
    {
        using var command = new SqliteCommand(sql, connection);
        foreach (var (name, value) in parameters) command.Parameters.AddWithValue(name, value);
        command.ExecuteNonQuery();
    }
}
