/*
 * Records the datalink manager starting and stopping as tagged lines in the activity log; both
 * calls are silent while logging is off.
 */
using System.Runtime.CompilerServices;

using NemesisCore;

namespace Nemesis
{
    public static class DatalinkManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
            ActivityLog.UpdateLog("***", "Start Datalink Manager");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Uninitialize()
        {
            ActivityLog.UpdateLog("***", "Stop Datalink Manager");
        }
    }
}
