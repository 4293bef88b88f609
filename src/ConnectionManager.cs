/*
 * Marks the connection manager starting and stopping as tagged activity log lines, which appear
 * only while logging is enabled.
 */
using System.Runtime.CompilerServices;

using NemesisCore;

namespace Nemesis
{
    public static class ConnectionManager
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Initialize()
        {
            ActivityLog.UpdateLog("***", "Start Connection Manager");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Uninitialize()
        {
            ActivityLog.UpdateLog("***", "Stop Connection Manager");
        }
    }
}
