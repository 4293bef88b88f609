/*
 * Appends timestamped lines to ActivityLog.txt in the application's base folder, gated by one
 * process-wide flag that EnableActivityLog sets.
 */
using System;
using System.IO;
using System.Runtime.CompilerServices;

namespace NemesisCore
{
    public static class ActivityLog
    {
        /// <summary>
        /// Defaults to false, so nothing is written before EnableActivityLog(true).
        /// </summary>
        private static bool enabled;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void EnableActivityLog(bool enable)
        {
            enabled = enable;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void UpdateLog(string tag, string message)
        {
            if (enabled)
            {
                // Each call appends one line of local time, tag and message, creating the file if
                // absent.
                File.AppendAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "ActivityLog.txt"), DateTime.Now + " " + tag + " " + message + Environment.NewLine);
            }
        }
    }
}
