using JalroRix.Engine;
using Microsoft.Data.Sqlite;

namespace JalroRix.Tests;

public class DatabaseTests
{
    [Fact]
    public void QuestionFileIsEncryptedWithThePassword()
    {
        using var root = new TestRoot();
        root.WriteGame(4);
        Assert.DoesNotContain("SQLite format 3", File.ReadAllText(AppPaths.QuestionDatabase).Substring(0, 16));
        using var wrong = new DatabaseConnection($"data source={AppPaths.QuestionDatabase};Version=3;Password=wrong;");
        Assert.Throws<SqliteException>(wrong.Open);
        Assert.Equal(new GameInventory(16, 4, 2), new QuestionRepository().InspectInventory(4));
    }
}
