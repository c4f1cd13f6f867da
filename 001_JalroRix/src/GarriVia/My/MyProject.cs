namespace GarriVia.My;

/// <summary>
/// The members of Visual Basic's My namespace that MySettings names: the application, whose
/// Shutdown saves the settings, and the settings object itself.
/// </summary>
internal static class MyProject
{
    internal static MyApplication Application { get; } = new();
}

internal sealed class MyApplication
{
    internal MyApplication() => AppDomain.CurrentDomain.ProcessExit += (sender, e) => Shutdown?.Invoke(sender, e);

    /// <summary>Raised as the program exits.</summary>
    public event EventHandler? Shutdown;

    public bool SaveMySettingsOnExit { get; set; } = true;
}

internal static class MySettingsProperty
{
    internal static MySettings Settings => MySettings.Default;
}
