/*
 * Keeps a pool of reusable frame objects for each frame type, so the interpreter does not allocate
 * a new frame for every call, branch, case, loop or expression block. Each Get method pops a
 * pooled instance of its type and calls Reset on it. When that pool is empty, it constructs a new
 * instance instead. Each Release method pushes the instance back without resetting it, so frames
 * come back clean only because Reset runs on the way out. Pools have no size limit and no
 * duplicate check, so a frame released twice can later be handed to two callers at once.
 */
using System.Collections.Generic;

namespace DorvaTix.HAB
{
    class CallFrameFactory
    {
        #region private members

        /// <summary>
        /// Each frame type has its own last-in-first-out pool, so the most recently released frame
        /// of a type is the first one reused.
        /// </summary>
        Stack<CallFrame> fCallFrames = new Stack<CallFrame>();
        Stack<IfFrame> fIfFrames = new Stack<IfFrame>();
        Stack<CaseFrame> fCaseFrames = new Stack<CaseFrame>();
        Stack<LoopedCallFrame> fLoopFrames = new Stack<LoopedCallFrame>();
        Stack<CaseLoopedCallFrame> fCaseLoopFrames = new Stack<CaseLoopedCallFrame>();
        Stack<ForEachCallFrame> fForEachFrames = new Stack<ForEachCallFrame>();
        Stack<UntilCallFrame> fUntilFrames = new Stack<UntilCallFrame>();
        Stack<ExpressionBlockFrame> fExpressionFrames = new Stack<ExpressionBlockFrame>();
        Stack<CallInstCallFrame> fCallInstFrames = new Stack<CallInstCallFrame>();

        #endregion////////////////////////////////////////////////////////////

        public CallFrame GetCallFrame()
        {
            if (fCallFrames.Count > 0)
            {
                CallFrame result = fCallFrames.Pop();
                // Reset clears state left from the frame's previous use. Release does not clear
                // it, so skipping this step would carry earlier state into the new user.
                result.Reset();
                return result;
            }
            else return new CallFrame();
        }

        public void ReleaseCallFrame(CallFrame toRelease)
        {
            // The frame is pushed with its state intact. The caller must stop using it after
            // release, because the next GetCallFrame may hand it out again.
            fCallFrames.Push(toRelease);
        }

        public IfFrame GetIfFrame()
        {
            if (fIfFrames.Count > 0)
            {
                IfFrame result = fIfFrames.Pop();
                result.Reset();
                return result;
            }
            else return new IfFrame();
        }

        public void ReleaseIfFrame(IfFrame toRelease)
        {
            fIfFrames.Push(toRelease);
        }

        public CaseFrame GetCaseFrame()
        {
            if (fCaseFrames.Count > 0)
            {
                CaseFrame result = fCaseFrames.Pop();
                result.Reset();
                return result;
            }
            else return new CaseFrame();
        }

        /// <summary>
        /// Returns the frame to the case-frame pool that GetCaseFrame draws from.
        /// </summary>
        public void ReleaseCaseFrame(CaseFrame toRelease)
        {
            fCaseFrames.Push(toRelease);
        }

        public LoopedCallFrame GetLoopFrame()
        {
            if (fLoopFrames.Count > 0)
            {
                LoopedCallFrame result = fLoopFrames.Pop();
                result.Reset();
                return result;
            }
            else return new LoopedCallFrame();
        }

        /// <summary>
        /// This uses a distinct name rather than a Release overload. A CaseLoopedCallFrame passed
        /// here would land in the loop pool instead of the case-loop pool.
        /// </summary>
        public void ReleaseLooped(LoopedCallFrame toRelease)
        {
            fLoopFrames.Push(toRelease);
        }

        public CaseLoopedCallFrame GetCaseLoopFrame()
        {
            if (fCaseLoopFrames.Count > 0)
            {
                CaseLoopedCallFrame result = fCaseLoopFrames.Pop();
                result.Reset();
                return result;
            }
            else return new CaseLoopedCallFrame();
        }

        /// <summary>
        /// The Release overloads from here on are chosen by the argument's compile-time type. Each
        /// one feeds the pool of the matching Get method.
        /// </summary>
        public void Release(CaseLoopedCallFrame toRelease)
        {
            fCaseLoopFrames.Push(toRelease);
        }

        public ForEachCallFrame GetForEachFrame()
        {
            if (fForEachFrames.Count > 0)
            {
                ForEachCallFrame result = fForEachFrames.Pop();
                result.Reset();
                return result;
            }
            else return new ForEachCallFrame();
        }

        public void Release(ForEachCallFrame toRelease)
        {
            fForEachFrames.Push(toRelease);
        }

        public UntilCallFrame GetUntilFrame()
        {
            if (fUntilFrames.Count > 0)
            {
                UntilCallFrame result = fUntilFrames.Pop();
                result.Reset();
                return result;
            }
            else return new UntilCallFrame();
        }

        public void Release(UntilCallFrame toRelease)
        {
            fUntilFrames.Push(toRelease);
        }

        public ExpressionBlockFrame GetExpressionBlockFrame()
        {
            if (fExpressionFrames.Count > 0)
            {
                ExpressionBlockFrame result = fExpressionFrames.Pop();
                result.Reset();
                return result;
            }
            else return new ExpressionBlockFrame();
        }

        public void Release(ExpressionBlockFrame toRelease)
        {
            fExpressionFrames.Push(toRelease);
        }

        public CallInstCallFrame GetCallInstFrame()
        {
            if (fCallInstFrames.Count > 0)
            {
                CallInstCallFrame result = fCallInstFrames.Pop();
                result.Reset();
                return result;
            }
            else return new CallInstCallFrame();
        }

        public void Release(CallInstCallFrame toRelease)
        {
            fCallInstFrames.Push(toRelease);
        }
    }
}
