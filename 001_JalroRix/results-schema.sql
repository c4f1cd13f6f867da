-- The results database's tables (MariaDB/MySQL): ResultTransferService writes LeagueScores,
-- QuestionStatsTracker writes QuestionAnalytics.
CREATE TABLE IF NOT EXISTS LeagueScores (
    Id INT AUTO_INCREMENT PRIMARY KEY, Region VARCHAR(100), TeamName VARCHAR(200), NumPlayers INT,
    Venue VARCHAR(200), Date DATETIME, Score INT, LeagueNumber INT);
CREATE TABLE IF NOT EXISTS QuestionAnalytics (
    Id INT AUTO_INCREMENT PRIMARY KEY, CapturedAt DATETIME, QuestionId VARCHAR(50), RoundName VARCHAR(50),
    RoundLabel VARCHAR(100), Kind VARCHAR(30), CorrectAnswer VARCHAR(500), CorrectLetter VARCHAR(5), PointValue INT,
    Answers TEXT);
