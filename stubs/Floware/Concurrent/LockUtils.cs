// Stands in for the maker's Floware library (not available); written from its callers.
using System.Threading;

namespace Floware.Concurrent
{
    public static class LockUtils
    {
        /// <summary>Blocks the calling thread for ms milliseconds.</summary>
        public static void Wait(int ms)
        {
            Thread.Sleep(ms);
        }
    }
}
