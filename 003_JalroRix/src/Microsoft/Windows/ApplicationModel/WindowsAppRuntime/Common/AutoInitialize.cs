/*
 * Runs as a module initializer, so the Windows App SDK runtime is loaded before other code in the
 * assembly.
 */
using System.Runtime.CompilerServices;

namespace Microsoft.Windows.ApplicationModel.WindowsAppRuntime.Common
{
    internal class AutoInitialize
    {
        [ModuleInitializer]
        internal static void InitializeWindowsAppSDK()
        {
            global::Microsoft.Windows.Foundation.UndockedRegFreeWinRTCS.AutoInitialize.AccessWindowsAppSDK();
        }

    }
}
