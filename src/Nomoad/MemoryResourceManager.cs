/*
 * Counting lock on SemaphoreSlim: up to iMaxHolders callers hold it at once, and further mLock
 * calls block until one calls mUnlock.
 */
using System.Threading;

namespace Nomoad
{
    /// <summary>
    /// 指定した数の保持者まで同時に取れるロック
    /// </summary>
    public class MemoryResourceManager
    {
        private SemaphoreSlim ssSemaphore;

        public MemoryResourceManager(int iMaxHolders)
        {
            // The count starts at the maximum, so every slot is free; a Release beyond the maximum
            // throws SemaphoreFullException.
            ssSemaphore = new SemaphoreSlim(iMaxHolders, iMaxHolders);
        }

        internal void mLock()
        {
            ssSemaphore.Wait();
        }

        internal void mUnlock()
        {
            ssSemaphore.Release();
        }
    }
}
