/*
 * Holds one slot of a MemoryResourceManager for a using block: the constructor waits for a slot
 * and takes it, and Dispose gives it back.
 */
using System;

namespace Nomoad
{
    /// <summary>
    /// コンストラクタでロックを取り、Dispose で返す。using で使う。
    /// </summary>
    public class MemoryResourceAutoLock : IDisposable
    {
        private MemoryResourceManager mrManager;

        public MemoryResourceAutoLock(MemoryResourceManager InManager)
        {
            InManager.mLock();
            mrManager = InManager;
        }

        public void Dispose()
        {
            // Clearing the field makes a second Dispose do nothing, so the slot is released once.
            if (mrManager != null)
            {
                mrManager.mUnlock();
                mrManager = null;
            }
        }
    }
}
