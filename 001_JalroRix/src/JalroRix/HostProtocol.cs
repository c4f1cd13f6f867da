/*
 * Defines the JSON payload types passed between the host window and the engine: a command with
 * optional indexes, value and flag, and a large HostState snapshot containing nested music track
 * and team rows. Properties marked JsonIgnore exist only for WPF data binding and are never
 * serialized. Get-only properties without that attribute are still written on output, although
 * nothing is read back into them.
 */
using System.Text.Json.Serialization;
using System.Windows.Media;
using JalroRix.Engine;

namespace JalroRix;

/// <summary>
/// A command name plus optional arguments; which of Indexes, Value and Flag are used depends on the
/// command.
/// </summary>
internal sealed class HostCommand
{
    public string Command { get; set; } = string.Empty;
    public int[]? Indexes { get; set; }
    public string? Value { get; set; }
    public bool? Flag { get; set; }
}

internal sealed class MusicTrackRow
{
    /// <summary>
    /// Mirrors Title and, lacking JsonIgnore, is serialized alongside it.
    /// </summary>
    public string Track => Title;

    [JsonIgnore]
    public int DisplayIndex { get; set; }

    [JsonIgnore]
    public Brush RowBrush => new SolidColorBrush(DisplayIndex % 2 == 0
        ? Color.FromArgb(255, 255, 255, 255)
        : Color.FromArgb(255, 205, 205, 232));

    public string Title { get; set; } = string.Empty;
    public string Year { get; set; } = string.Empty;
    public string Size { get; set; } = string.Empty;
    public string LastPlayed { get; set; } = string.Empty;
    public string Length { get; set; } = string.Empty;
}

/// <summary>
/// A snapshot of the host screen. Properties left out of the JSON keep their defaults: both volumes
/// 50, the selected playlist and slide indexes -1, 7 scoreboard teams per page and a text font size
/// of 40.
/// </summary>
internal sealed class HostState
{
    public string? MessageType { get; set; }
    public bool GameActive { get; set; }
    public string? RoundInfo { get; set; }
    public string? Category { get; set; }
    public string? Question { get; set; }
    public string? QuestionImagePath { get; set; }
    public string? GameScript { get; set; }
    public bool IsBonus { get; set; }
    public bool IsTiebreaker { get; set; }
    public bool FinalScoresReady { get; set; }
    /// <summary>
    /// ConfirmAsync reads Confirmed from this to decide whether the save succeeded.
    /// </summary>
    public FinalPositionsState? FinalPositions { get; set; }
    public string[]? Answers { get; set; }
    public string? CorrectAnswer { get; set; }
    public string? CorrectLetter { get; set; }
    public string? HostNotes { get; set; }
    public string? TimerText { get; set; }
    public string? CurrentTrack { get; set; }
    public string? PlaylistName { get; set; }
    public string? QuestionMediaFade { get; set; }
    public double QuestionMediaProgress { get; set; }
    public string? QuestionMediaPosition { get; set; }
    public int QuestionMediaVolume { get; set; } = 50;
    public string? LoadQuestionText { get; set; }
    public string? ShowQuestionText { get; set; }
    public string? ShowAnswerText { get; set; }
    public string? ShowScoresText { get; set; }
    public bool LoadQuestionEnabled { get; set; }
    public bool ShowQuestionEnabled { get; set; }
    public bool ShowAnswerEnabled { get; set; }
    public bool EnterScoresEnabled { get; set; }
    public bool MediaControlsVisible { get; set; }
    public string? AudienceState { get; set; }
    public string? MusicFolder { get; set; }
    public string? MusicTrack { get; set; }
    public string? MusicPosition { get; set; }
    public string? PlaylistDuration { get; set; }
    public int MusicVolume { get; set; } = 50;
    /// <summary>
    /// -1 is the default when no index is sent.
    /// </summary>
    public int PlaylistSelectedIndex { get; set; } = -1;
    public double MusicProgress { get; set; }
    public bool MusicUseSubfolders { get; set; }
    public string[]? Library { get; set; }
    public string[]? Playlist { get; set; }
    public MusicTrackRow[]? LibraryTracks { get; set; }
    public MusicTrackRow[]? PlaylistTracks { get; set; }
    public bool RemoveWhenPlayed { get; set; }
    public string? AuthorizationCode { get; set; }
    public string? QuestionLength { get; set; }
    public bool ShowAnswerPercentages { get; set; }
    public string[]? ThemeSets { get; set; }
    public string? CurrentThemeSet { get; set; }
    public string? StatusMessage { get; set; }
    public string? TextScreenText { get; set; }
    public int ScoreboardTeamsPerPage { get; set; } = 7;
    public string? TextForegroundColor { get; set; }
    public string? TextBackgroundColor { get; set; }
    public int TextFontSize { get; set; } = 40;
    public string? SlideshowFolder { get; set; }
    public string? SlideshowInterval { get; set; }
    public bool SlideshowLoop { get; set; }
    public string[]? SlideLibrary { get; set; }
    public string[]? SlidePlaylist { get; set; }
    public int SlideSelectedIndex { get; set; } = -1;
    public string? SlideShowingPath { get; set; }
    public string? SlideVideoChannel { get; set; }
    public string? AnteUpSlideName { get; set; }
    public bool AnteUpSlideAvailable { get; set; }
    public bool AnteUpSlideShowing { get; set; }
    /// <summary>
    /// Team rows for the team grid; see TeamRow for which of their fields are serialized.
    /// </summary>
    public TeamRow[]? TeamRows { get; set; }
    public string[]? TeamNames { get; set; }
    public int NextTeamNumber { get; set; }
    public bool EventVenueReady { get; set; }
    public string[]? HostNames { get; set; }
    public string[]? EventNames { get; set; }
    public string[]? VenueNames { get; set; }
    public string[]? RegionNames { get; set; }
    public string? SelectedEvent { get; set; }
    public string? SelectedVenue { get; set; }
    public string? SelectedRegion { get; set; }
    public string? SelectedHost { get; set; }
    public string[]? Rounds { get; set; }
    public string? SelectedRound { get; set; }
    public int PointValue { get; set; }
    public bool UtilityIsBonus { get; set; }
    public string? UtilityCorrectAnswer { get; set; }
    public ScoreRow[]? ScoreRows { get; set; }
    /// <summary>
    /// Any non-blank value here makes ConfirmAsync treat the save as failed, even if the positions
    /// are marked confirmed.
    /// </summary>
    public string? ErrorMessage { get; set; }
}

internal sealed class TeamRow
{
    public int Number { get; set; }
    public string Id { get; set; } = string.Empty;
    public string Name { get; set; } = string.Empty;
    public int Players { get; set; }
    public bool Hidden { get; set; }
    /// <summary>
    /// Has no JsonIgnore, so the Hidden or Shown text is written out with the row.
    /// </summary>
    public string HiddenText => Hidden ? "Hidden" : "Shown";
    [JsonIgnore]
    public string HiddenMark => Hidden ? "✓" : string.Empty;
    public bool AddBonus { get; set; }
    [JsonIgnore]
    public string AddBonusMark => AddBonus ? "✓" : string.Empty;
    public int LeagueNumber { get; set; }
}
