/*
 * Recycles List<Link> buffers. GetBuffer pops a cleared list or makes a new one, and Release
 * clears a list before pushing it, so pooled lists hold no stale links.
 */
using System.Collections.Generic;

namespace DorvaTix.HAB
{
    internal class LinkListFactory
    {
        #region private members

        Stack<List<Link>> fBuffer = new Stack<List<Link>>();

        #endregion////////////////////////////////////////////////////////////

        public List<Link> GetBuffer()
        {
            if (fBuffer.Count > 0)
            {
                List<Link> result = fBuffer.Pop();
                result.Clear();
                return result;
            }
            else 
            { 
                return new List<Link>(); 
            }
        }

        /// <summary>
        /// The pool has no size cap, so every released list stays pooled.
        /// </summary>
        public void Release(List<Link> toRelease)
        {
            toRelease.Clear();
            fBuffer.Push(toRelease);
        }
    }
}
