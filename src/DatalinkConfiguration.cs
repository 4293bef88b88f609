/*
 * Provides a factory for an empty datalink configuration object with no state of its own.
 */
using System.Runtime.CompilerServices;

namespace Nemesis
{
    public class DatalinkConfiguration
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DatalinkConfiguration CreateInstance()
        {
            return new DatalinkConfiguration();
        }
    }
}
