/*
 * Sets an environment variable to the application's base directory and then makes sure the Windows
 * App SDK runtime is loaded.
 */
namespace Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS
{
    // This is the bootstrap helper API entrypoint.
    internal class AutoInitialize
    {
        internal static void AccessWindowsAppSDK()
        {
            System.Environment.SetEnvironmentVariable("MICROSOFT_WINDOWSAPPRUNTIME_BASE_DIRECTORY", System.AppContext.BaseDirectory);
            NativeMethods.WindowsAppRuntime_EnsureIsLoaded();
        }
    }
}
