/*
 * Pools dictionaries of LockRequestInfo keyed by ulong. Each one is cleared on release and again
 * on reuse, so a caller always receives an empty dictionary.
 */
using System.Collections.Generic;

namespace DorvaTix.HAB
{
    internal class LockRequestDictsFactory
    {
        private Stack<Dictionary<ulong, LockRequestInfo>> fBuffer = new Stack<Dictionary<ulong, LockRequestInfo>>();

        public Dictionary<ulong, LockRequestInfo> GetBuffer()
        {
            if (fBuffer.Count > 0)
            {
                Dictionary<ulong, LockRequestInfo> result = fBuffer.Pop();
                result.Clear();
                return result;
            }
            else
            {
                return new Dictionary<ulong, LockRequestInfo>();
            }
        }

        /// <summary>
        /// Every released dictionary is kept along with its grown capacity, and the pool is never
        /// trimmed.
        /// </summary>
        public void Release(Dictionary<ulong, LockRequestInfo> toRelease)
        {
            toRelease.Clear();
            fBuffer.Push(toRelease);
        }
    }
}
