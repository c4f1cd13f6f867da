// A stand-in for the vendor's licensing library Sgme.Licensing.Net10, which no package registry
// serves. The real gate confirms the licence with the vendor's licence server; this stand-in has
// no server to ask and ALWAYS refuses: CheckOrExit ends the program at every start, whatever the
// licence file, setting or date, and its update lookup always fails. No key or code is made or
// accepted by it.
using System.Windows;

namespace Sgme.Licensing.Net10;

/// <summary>Checks the licence at start-up and ends the program when it is refused.</summary>
internal static class SgmeLicenseGate
{
    /// <summary>Returns only for a confirmed licence; this stand-in never confirms one.</summary>
    internal static void CheckOrExit(string licenseFile)
    {
        MessageBox.Show($"The licence ({licenseFile}) could not be confirmed by the licence server. The program will close.",
            "Licence", MessageBoxButton.OK, MessageBoxImage.Error);
        Environment.Exit(1);
    }

    /// <summary>
    /// Asks the licence server whether a newer version exists; this stand-in has no server to ask,
    /// so the lookup always fails.
    /// </summary>
    internal static Task<SgmeLicenseResult> CheckForUpdateAsync(string licenseFile) =>
        Task.FromException<SgmeLicenseResult>(new InvalidOperationException($"The licence server could not be reached for {licenseFile}."));
}
