using GarriVia.My;

namespace JalroRix.Engine;

/// <summary>
/// The music fade options, kept in the user settings that the options_fade dialog edits. Seconds
/// run from 1 to 5, the range of the dialog's track bars.
/// </summary>
internal sealed record MusicFadeOptionsState
{
    public int FadeInSeconds { get; init; }
    public bool FadeInFromPause { get; init; }
    public bool FadeInOnStart { get; init; }
    public int FadeOutSeconds { get; init; }
    public bool FadeOutEnabled { get; init; }

    /// <summary>Reads the saved options; seconds outside 1 to 5 are clamped into it.</summary>
    public static MusicFadeOptionsState LoadCurrent()
    {
        var settings = MySettings.Default;
        return new MusicFadeOptionsState
        {
            FadeInSeconds = Math.Clamp(settings.music_fade_in_value, 1, 5),
            FadeInFromPause = settings.music_fade_in_from_pause_enabled,
            FadeInOnStart = settings.music_fade_in_from_start_enabled,
            FadeOutSeconds = Math.Clamp(settings.music_fade_out_value, 1, 5),
            FadeOutEnabled = settings.music_fade_out_enabled
        };
    }

    public void SaveCurrent()
    {
        var settings = MySettings.Default;
        settings.music_fade_in_value = FadeInSeconds;
        settings.music_fade_in_from_pause_enabled = FadeInFromPause;
        settings.music_fade_in_from_start_enabled = FadeInOnStart;
        settings.music_fade_out_value = FadeOutSeconds;
        settings.music_fade_out_enabled = FadeOutEnabled;
        settings.Save();
    }
}
