namespace DorvaTix.HAB
{
    /// <summary>
    /// A frame on the processor's call stack. CallFrameFactory pools the frames and resets one
    /// before handing it out again.
    /// </summary>
    public class CallFrame
    {
        public CallFrame()
        {
        }

        public virtual void Reset()
        {
        }
    }

    public class IfFrame : CallFrame
    {
    }

    public class CaseFrame : CallFrame
    {
    }

    public class LoopedCallFrame : CallFrame
    {
    }

    public class CaseLoopedCallFrame : CallFrame
    {
    }

    public class ForEachCallFrame : CallFrame
    {
    }

    public class UntilCallFrame : CallFrame
    {
    }

    public class ExpressionBlockFrame : CallFrame
    {
    }

    public class CallInstCallFrame : CallFrame
    {
    }
}
