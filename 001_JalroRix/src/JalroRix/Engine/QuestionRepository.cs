/*
 * Serves quiz questions from a password-protected SQLite question database and keeps a separate
 * runtime database's Rounds table in step with a game. ValidateForNewGame and PrepareRecovery
 * accept 4 to 6 rounds; each round uses four multiple-choice questions plus one bonus (Ante Up)
 * question, and tiebreakers form a separate pool. The used flag and date_used column track what
 * has been shown. A caller checks stock with InspectInventory or ValidateForNewGame, builds round
 * rows with CreateRuntimeRounds, then alternates SelectQuestion and MarkShown, while
 * PrepareRecovery and ResetQuestions put questions back into play. Every entry-point method opens
 * and disposes its own connection, so the only state kept between calls is the shuffle generator.
 */
using System.Data.Common;
using System.IO;
using Microsoft.Data.Sqlite;
using MySqlConnector;

namespace JalroRix.Engine;

internal sealed class QuestionRepository
{
    /// <summary>
    /// Password shared by OpenQuestions and ValidateQuestionFile, so a downloaded game file must
    /// open with the same password as the installed question database.
    /// </summary>
    internal const string QuestionPassword = "CHANGE_ME_QUESTION_DB_PASSWORD";
    /// <summary>
    /// Instance field, so every shuffle in SelectQuestion draws from one sequence for the
    /// repository's lifetime.
    /// </summary>
    private readonly Random _random = new();

    /// <summary>
    /// Counts unused questions for a game of the given length: the standard and bonus counts cover
    /// ranks 1 through rounds together, while tiebreakers are counted whatever their rank. The
    /// totals do not show whether a single round is short; ValidateForNewGame checks each round
    /// separately.
    /// </summary>
    internal GameInventory InspectInventory(int rounds)
    {
        using var connection = OpenQuestions();
        // A standard question is one whose question_type is empty or NULL; rank is cast to INTEGER
        // so BETWEEN compares numbers, e.g. rank '10' falls outside 1 to 6 instead of being
        // compared as text.
        var standard = Scalar(connection, """
            SELECT COUNT(*) FROM data
            WHERE used=0 AND (question_type='' OR question_type IS NULL)
              AND CAST(rank AS INTEGER) BETWEEN 1 AND @rounds
            """, ("@rounds", rounds));
        var bonus = Scalar(connection, """
            SELECT COUNT(*) FROM data
            WHERE used=0 AND LOWER(COALESCE(question_type,''))='bonus'
              AND CAST(rank AS INTEGER) BETWEEN 1 AND @rounds
            """, ("@rounds", rounds));
        var tiebreakers = Scalar(connection, """
            SELECT COUNT(*) FROM data WHERE used=0 AND LOWER(COALESCE(question_type,''))='tiebreaker'
            """);
        return new GameInventory(standard, bonus, tiebreakers);
    }

    /// <summary>
    /// Throws on the first round that cannot supply a full set, so the message names only the
    /// lowest short round. Example with rounds=5: round 3 having three unused standard questions
    /// fails even if rounds 4 and 5 are full.
    /// </summary>
    internal void ValidateForNewGame(int rounds)
    {
        if (rounds is < 4 or > 6)
            throw new InvalidOperationException("A game must contain 4, 5, or 6 rounds.");

        using var connection = OpenQuestions();
        for (var round = 1; round <= rounds; round++)
        {
            var standard = Scalar(connection, """
                SELECT COUNT(*) FROM data
                WHERE used=0 AND (question_type='' OR question_type IS NULL) AND CAST(rank AS INTEGER)=@round
                """, ("@round", round));
            var bonus = Scalar(connection, """
                SELECT COUNT(*) FROM data
                WHERE used=0 AND LOWER(COALESCE(question_type,''))='bonus' AND CAST(rank AS INTEGER)=@round
                """, ("@round", round));
            // Four standard questions match question numbers 1 to 4 in SelectQuestion, and the
            // bonus covers number 5.
            if (standard < 4)
                throw new InvalidOperationException($"Round {round} needs four unused multiple-choice questions. Reset questions or download a new game.");
            if (bonus < 1)
                throw new InvalidOperationException($"Round {round} needs an unused Ante Up question. Reset questions or download a new game.");
        }
    }

    /// <summary>
    /// Replaces the runtime Rounds table with five rows per round, e.g. rounds=4 gives 20 rows
    /// named 'Round 1-1' through 'Round 1-4' and 'Round 1-Bonus', then the same for rounds 2 to 4.
    /// Results is cleared too, and all writes share one transaction, so if any insert fails the
    /// transaction is disposed uncommitted and the previous rows remain.
    /// </summary>
    internal void CreateRuntimeRounds(int rounds)
    {
        using var runtime = OpenRuntime();
        using var transaction = runtime.BeginTransaction();
        Execute(runtime, transaction, "DELETE FROM Results");
        Execute(runtime, transaction, "DELETE FROM Rounds");
        for (var round = 1; round <= rounds; round++)
        for (var question = 1; question <= 5; question++)
        {
            // Question 5 is labelled Bonus to match SelectQuestion, which treats number 5 as the
            // Ante Up question.
            var name = $"Round {round}-{(question == 5 ? "Bonus" : question)}";
            using var command = new SqliteCommand("""
                INSERT INTO Rounds (RoundID,RoundName,RoundNumber,MaxScore)
                VALUES (@id,@name,@round,0)
                """, runtime, transaction);
            // Each row gets a new 32-character hex id without hyphens from the N format.
            command.Parameters.AddWithValue("@id", Guid.NewGuid().ToString("N"));
            command.Parameters.AddWithValue("@name", name);
            command.Parameters.AddWithValue("@round", round);
            command.ExecuteNonQuery();
        }
        transaction.Commit();
    }

    /// <summary>
    /// Prepares the question database to resume a game at startingRound and startingQuestion by
    /// returning questions to the unused pool inside one transaction. It restores all
    /// non-tiebreaker questions ranked after the starting round, enough standard questions in the
    /// starting round for the questions still to be asked, and every bonus question from the
    /// starting round on. Tiebreakers keep their used state.
    /// </summary>
    internal void PrepareRecovery(int totalRounds, int startingRound, int startingQuestion)
    {
        if (totalRounds is < 4 or > 6 || startingRound < 1 || startingRound > totalRounds ||
            startingQuestion is < 1 or > 5)
        {
            throw new InvalidOperationException("The recovery round and question are outside the selected game.");
        }

        using var connection = OpenQuestions();
        using var transaction = connection.BeginTransaction();

        // Rank is compared numerically, so with startingRound 2, ranks 3 and above are reset while
        // round 2 is handled below.
        using (var later = new SqliteCommand("""
            UPDATE data SET used=0,date_used=''
            WHERE CAST(rank AS INTEGER)>@round AND LOWER(COALESCE(question_type,''))<>'tiebreaker'
            """, connection, transaction))
        {
            later.Parameters.AddWithValue("@round", startingRound);
            later.ExecuteNonQuery();
        }

        // Question 5 is the bonus, so starting at 5 needs no standard questions.
        if (startingQuestion <= 4)
        {
            // Questions startingQuestion through 4 remain to be asked, e.g. startingQuestion 2
            // gives needed 3; if only one unused standard question is left in that round, the
            // update below restores two.
            var needed = 5 - startingQuestion;
            var remainingStandard = Scalar(connection, transaction, """
                SELECT COUNT(*) FROM data
                WHERE used=0 AND CAST(rank AS INTEGER)=@round
                  AND (question_type='' OR question_type IS NULL)
                """, ("@round", startingRound));
            if (remainingStandard < needed)
            {
                // MarkShown writes dates as yyyy-MM-dd, so sorting date_used descending as text
                // picks the most recently shown questions first; questions shown on the same day
                // have no further ordering.
                using var restoreStandard = new SqliteCommand("""
                    UPDATE data SET used=0,date_used=''
                    WHERE id IN (
                        SELECT id FROM data
                        WHERE CAST(rank AS INTEGER)=@round
                          AND (question_type='' OR question_type IS NULL)
                        ORDER BY date_used DESC LIMIT @count)
                    """, connection, transaction);
                restoreStandard.Parameters.AddWithValue("@round", startingRound);
                restoreStandard.Parameters.AddWithValue("@count", needed - remainingStandard);
                restoreStandard.ExecuteNonQuery();
            }
        }

        // Includes the starting round's bonus, since question 5 is still ahead whatever question
        // the recovery starts at.
        using (var restoreBonus = new SqliteCommand("""
            UPDATE data SET used=0,date_used=''
            WHERE CAST(rank AS INTEGER)>=@round AND LOWER(COALESCE(question_type,''))='bonus'
            """, connection, transaction))
        {
            restoreBonus.Parameters.AddWithValue("@round", startingRound);
            restoreBonus.ExecuteNonQuery();
        }
        transaction.Commit();
    }

    /// <summary>
    /// Picks one unused question at random for the slot: a tiebreaker ignores round and number,
    /// number 5 selects the round's bonus, and any other number selects a standard question of that
    /// rank. The row is not marked used here; MarkShown does that, so two calls before MarkShown
    /// can return the same row.
    /// </summary>
    internal GameQuestion SelectQuestion(int round, int number, bool tiebreaker)
    {
        using var connection = OpenQuestions();
        var bonus = !tiebreaker && number == 5;
        var sql = tiebreaker
            ? "SELECT * FROM data WHERE used=0 AND LOWER(COALESCE(question_type,''))='tiebreaker' ORDER BY RANDOM() LIMIT 1"
            : bonus
                ? "SELECT * FROM data WHERE used=0 AND LOWER(COALESCE(question_type,''))='bonus' AND CAST(rank AS INTEGER)=@round ORDER BY RANDOM() LIMIT 1"
                : "SELECT * FROM data WHERE used=0 AND (question_type='' OR question_type IS NULL) AND CAST(rank AS INTEGER)=@round ORDER BY RANDOM() LIMIT 1";
        using var command = new SqliteCommand(sql, connection);
        command.Parameters.AddWithValue("@round", round);
        using var reader = command.ExecuteReader();
        if (!reader.Read())
        {
            var label = tiebreaker ? "tiebreaker" : bonus ? $"Round {round} Ante Up" : $"Round {round} Question {number}";
            throw new InvalidOperationException($"No unused {label} question is available.");
        }

        // Column a4 holds the correct answer and a1 to a3 the wrong ones; for bonus and tiebreaker
        // rows a4 is still returned as the correct text, but no choices are built.
        var correct = Text(reader, "a4");
        string[] choices;
        string answer;
        if (bonus || tiebreaker)
        {
            choices = [];
            answer = bonus ? "Bonus" : "Tiebreaker";
        }
        else
        {
            // Shuffles the four answers by sorting on random keys, with the tuple flag tracking
            // which one is correct.
            var items = new (string Text, bool Correct)[]
            {
                (Text(reader, "a1"), false), (Text(reader, "a2"), false), (Text(reader, "a3"), false), (correct, true)
            }.OrderBy(_ => _random.Next()).ToArray();
            choices = items.Select(item => item.Text).ToArray();
            var index = Array.FindIndex(items, item => item.Correct);
            // Converts the correct answer's shuffled position to a letter, e.g. index 2 gives 'C'.
            answer = ((char)('A' + index)).ToString();
        }

        // One image name fills both paths; a DUAL_ name fills them with its _A and _B files.
        var (questionImage, questionImageTwo) = ResolveRuntimeImagePaths(Text(reader, "image_name"));
        // The final argument is round * 5, e.g. 15 in round 3, and 0 for a tiebreaker.
        return new GameQuestion(
            Text(reader, "id"), Text(reader, "question"), Text(reader, "category"), choices, correct, answer,
            Text(reader, "notes"), Text(reader, "fun_fact"), questionImage,
            questionImageTwo, ResolveMedia(AppPaths.Video, Text(reader, "video_name")),
            ResolveMedia(AppPaths.Audio, Text(reader, "mp3_name")),
            bonus, tiebreaker, round, number, tiebreaker ? 0 : round * 5);
    }

    /// <summary>
    /// Flags the question as used with today's local date as yyyy-MM-dd, the format PrepareRecovery
    /// relies on when sorting by date_used.
    /// </summary>
    internal void MarkShown(GameQuestion question)
    {
        using var connection = OpenQuestions();
        using var command = new SqliteCommand("UPDATE data SET used=1,date_used=@date WHERE id=@id", connection);
        command.Parameters.AddWithValue("@date", DateTime.Now.ToString("yyyy-MM-dd"));
        command.Parameters.AddWithValue("@id", question.Id);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Returns every question, tiebreakers included, to the unused pool and clears its date; the
    /// result is the number of rows updated.
    /// </summary>
    internal int ResetQuestions()
    {
        using var connection = OpenQuestions();
        using var command = new SqliteCommand("UPDATE data SET used=0,date_used=''", connection);
        return command.ExecuteNonQuery();
    }

    /// <summary>
    /// Lists referenced media files missing from the local folders, with DUAL_ image names expanded
    /// into both their _A and _B files. Names are compared by file name only and deduplicated
    /// case-insensitively, so a file referenced by many rows appears once.
    /// </summary>
    internal string[] ValidateMedia()
    {
        var missing = new List<string>();
        using (var connection = OpenQuestions())
        using (var command = new SqliteCommand("SELECT image_name,mp3_name,video_name FROM data", connection))
        using (var reader = command.ExecuteReader())
            while (reader.Read())
            {
                foreach (var image in ExpandImageNames(Text(reader, "image_name")))
                    Check(AppPaths.Images, image, missing);
                Check(AppPaths.Audio, Text(reader, "mp3_name"), missing);
                Check(AppPaths.Video, Text(reader, "video_name"), missing);
            }
        return missing.Distinct(StringComparer.OrdinalIgnoreCase).ToArray();
    }
    /// <summary>
    /// Returns every question, used or not, ordered by numeric rank, then standard before bonus
    /// before other types, then numeric id. The media flags record whether a name is present, not
    /// whether the file exists.
    /// </summary>
    internal IReadOnlyList<QuestionPreviewRow> PreviewQuestions()
    {
        var rows = new List<QuestionPreviewRow>();
        using (var connection = OpenQuestions())
        using (var command = new SqliteCommand("""
            SELECT question,category,a1,a2,a3,a4,question_type,image_name,mp3_name,video_name,notes,id
            FROM data ORDER BY CAST(rank AS INTEGER), CASE LOWER(COALESCE(question_type,'')) WHEN '' THEN 0 WHEN 'bonus' THEN 1 ELSE 2 END, CAST(id AS INTEGER)
            """, connection))
        using (var reader = command.ExecuteReader())
            while (reader.Read())
            {
                var type = Text(reader, "question_type").ToLowerInvariant();
                var imageValue = Text(reader, "image_name").Trim();
                var (imagePath, imagePathTwo) = PreviewImagePaths(imageValue);
                rows.Add(new QuestionPreviewRow(
                    Text(reader, "question"), Text(reader, "category"), Text(reader, "a1"), Text(reader, "a2"),
                    Text(reader, "a3"), Text(reader, "a4"), type == "bonus", imageValue.Length > 0,
                    Text(reader, "mp3_name").Trim().Length > 0, Text(reader, "video_name").Trim().Length > 0,
                    Text(reader, "notes"), imagePath, imagePathTwo));
            }
        return rows;
    }

    /// <summary>
    /// Unlike ResolveRuntimeImagePaths, a single image leaves the second path empty.
    /// </summary>
    private static (string Primary, string Secondary) PreviewImagePaths(string imageName)
    {
        var names = ExpandImageNames(imageName);
        return names.Length switch
        {
            0 => (string.Empty, string.Empty),
            1 => (ResolveMedia(AppPaths.Images, names[0]), string.Empty),
            _ => (ResolveMedia(AppPaths.Images, names[0]), ResolveMedia(AppPaths.Images, names[1]))
        };
    }

    /// <summary>
    /// A single image is returned in both slots, so the second path is filled whenever any image
    /// exists; the two names from a DUAL_ expansion fill the slots separately.
    /// </summary>
    internal static (string PrimaryPath, string SecondaryPath) ResolveRuntimeImagePaths(string imageName)
    {
        var names = ExpandImageNames(imageName);
        return names.Length switch
        {
            0 => (string.Empty, string.Empty),
            1 => (ResolveMedia(AppPaths.Images, names[0]), ResolveMedia(AppPaths.Images, names[0])),
            _ => (ResolveMedia(AppPaths.Images, names[0]), ResolveMedia(AppPaths.Images, names[1]))
        };
    }

    /// <summary>
    /// Builds a list of every media file the question rows name, keyed case-insensitively by remote
    /// folder and file name, e.g. '/images/a.png', so repeats collapse to one entry. Results are
    /// sorted by remote folder, then by file name.
    /// </summary>
    internal IReadOnlyList<MediaReference> GetMediaReferences()
    {
        var references = new Dictionary<string, MediaReference>(StringComparer.OrdinalIgnoreCase);
        using var connection = OpenQuestions();
        using var command = new SqliteCommand("SELECT image_name,mp3_name,video_name FROM data", connection);
        using var reader = command.ExecuteReader();
        while (reader.Read())
        {
            foreach (var image in ExpandImageNames(Text(reader, "image_name")))
                AddReference(references, "/images", AppPaths.Images, image);
            AddReference(references, "/audio", AppPaths.Audio, Text(reader, "mp3_name"));
            AddReference(references, "/video", AppPaths.Video, Text(reader, "video_name"));
        }
        return references.Values.OrderBy(item => item.RemoteFolder).ThenBy(
            item => item.FileName, StringComparer.OrdinalIgnoreCase).ToArray();
    }

    /// <summary>
    /// Checks a downloaded game file before use: it must exist, be at least 1024 bytes, open with
    /// QuestionPassword and hold at least one row in data.
    /// </summary>
    internal static void ValidateQuestionFile(string path)
    {
        if (!File.Exists(path) || new FileInfo(path).Length < 1024)
            throw new InvalidDataException("The downloaded game file is empty or incomplete.");

        var connectionString = $"Data Source={path};Version=3;Password={QuestionPassword};";
        using var connection = new DatabaseConnection(connectionString);
        connection.Open();
        using var command = new SqliteCommand("SELECT COUNT(*) FROM data", connection);
        if (Convert.ToInt32(command.ExecuteScalar()) < 1)
            throw new InvalidDataException("The downloaded game file contains no questions.");
    }

    /// <summary>
    /// Requires the question database file to exist first, so a missing file raises
    /// FileNotFoundException; the caller owns the returned open connection and must dispose it.
    /// </summary>
    private static DatabaseConnection OpenQuestions()
    {
        if (!File.Exists(AppPaths.QuestionDatabase))
            throw new FileNotFoundException("GarriVia.db3 was not found.", AppPaths.QuestionDatabase);
        var connection = new DatabaseConnection($"Data Source={AppPaths.QuestionDatabase};Version=3;Password={QuestionPassword};");
        connection.Open();
        return connection;
    }

    /// <summary>
    /// Opens the runtime database without a password, unlike the question database.
    /// </summary>
    private static DatabaseConnection OpenRuntime()
    {
        if (!File.Exists(AppPaths.RuntimeDatabase))
            throw new FileNotFoundException("db.db3 was not found.", AppPaths.RuntimeDatabase);
        var connection = new DatabaseConnection("Data Source=" + AppPaths.RuntimeDatabase + ";Version=3;");
        connection.Open();
        return connection;
    }

    private static int Scalar(DatabaseConnection connection, string sql, params (string Name, object Value)[] parameters) =>
        Scalar(connection, null, sql, parameters);

    /// <summary>
    /// Converts the first column of the first row to int; a null transaction runs the command
    /// outside any transaction.
    /// </summary>
    private static int Scalar(DatabaseConnection connection, SqliteTransaction? transaction, string sql,
        params (string Name, object Value)[] parameters)
    {
        using var command = new SqliteCommand(sql, connection, transaction);
        foreach (var (name, value) in parameters)
            command.Parameters.AddWithValue(name, value);
        return Convert.ToInt32(command.ExecuteScalar());
    }

    private static void Execute(DatabaseConnection connection, SqliteTransaction transaction, string sql)
    {
        using var command = new SqliteCommand(sql, connection, transaction);
        command.ExecuteNonQuery();
    }

    /// <summary>
    /// Finds the column by case-insensitive name and returns its trimmed text; NULL values and
    /// columns absent from the result set both yield an empty string, so callers never receive
    /// null.
    /// </summary>
    private static string Text(SqliteDataReader reader, string name)
    {
        for (var index = 0; index < reader.FieldCount; index++)
        {
            if (!string.Equals(reader.GetName(index), name, StringComparison.OrdinalIgnoreCase)) continue;
            return reader.IsDBNull(index) ? string.Empty : Convert.ToString(reader.GetValue(index))?.Trim() ?? string.Empty;
        }
        return string.Empty;
    }

    /// <summary>
    /// Strips any directory part from the stored name before joining it to the folder, so
    /// 'sub/x.mp3' resolves to folder/x.mp3; blank names give an empty path.
    /// </summary>
    private static string ResolveMedia(string folder, string fileName) =>
        string.IsNullOrWhiteSpace(fileName)
            ? string.Empty
            : Path.Combine(folder, Path.GetFileName(fileName));

    /// <summary>
    /// Turns a stored image name into the files it stands for: blank gives none, a name without
    /// DUAL_ (any case) gives itself, and a DUAL_ name gives a pair. Example: 'Map_DUAL_B.png'
    /// drops its _B and yields 'Map_DUAL_A.png' and 'Map_DUAL_B.png', while 'DUAL_Map.png' yields
    /// 'DUAL_Map_A.png' and 'DUAL_Map_B.png'.
    /// </summary>
    private static string[] ExpandImageNames(string? fileName)
    {
        var name = Path.GetFileName((fileName ?? string.Empty).Trim());
        if (name.Length == 0)
            return [];
        if (!name.Contains("DUAL_", StringComparison.OrdinalIgnoreCase))
            return [name];

        var extension = Path.GetExtension(name);
        var baseName = Path.GetFileNameWithoutExtension(name);
        if (baseName.EndsWith("_A", StringComparison.OrdinalIgnoreCase) ||
            baseName.EndsWith("_B", StringComparison.OrdinalIgnoreCase))
        {
            // Removes the two-character _A or _B suffix so either half expands to the same pair.
            baseName = baseName[..^2];
        }

        return [$"{baseName}_A{extension}", $"{baseName}_B{extension}"];
    }

    /// <summary>
    /// Records the bare file name, not the full path, when the file is absent from folder.
    /// </summary>
    private static void Check(string folder, string fileName, ICollection<string> missing)
    {
        if (string.IsNullOrWhiteSpace(fileName)) return;
        var path = Path.Combine(folder, Path.GetFileName(fileName));
        if (!File.Exists(path)) missing.Add(Path.GetFileName(fileName));
    }

    private static void AddReference(
        IDictionary<string, MediaReference> references, string remoteFolder, string localFolder, string fileName)
    {
        if (string.IsNullOrWhiteSpace(fileName)) return;
        var clean = Path.GetFileName(fileName);
        // GetFileName returns an empty string for a name ending in a directory separator, so such
        // names are skipped.
        if (clean.Length == 0) return;
        references[$"{remoteFolder}/{clean}"] = new MediaReference(
            remoteFolder, clean, Path.Combine(localFolder, clean));
    }
}
