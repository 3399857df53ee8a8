using System.Collections;

namespace DorvaTix.HAB.Designer
{
    /// <summary>  
    /// Helper class that enumerates the responses an output pattern is linked to.
    /// </summary>  
    public class ResponsesForEnumerator : IEnumerator, IEnumerable
    {     // the output pattern whose responses are enumerated  
        /// <summary>
        /// The enumerator and the enumerable are the same object, so it keeps one position shared
        /// by every caller.
        /// </summary>
        protected OutputPattern fOutput;

        // counter needed for enumerator  
        private int fCounter = -1;

        // ctor  
        public ResponsesForEnumerator(OutputPattern output) 
        {
            fOutput = output;
        }

        public bool AllowSelection { get { return false; } }

        // counter  
        public int Counter { get { return fCounter; } set { fCounter = value; } }

        public OutputPattern Owner { get { return fOutput; } }

        // Utility function to check if node has Children nodes  
        public bool HasChildren { get { return fOutput.ResponseFor != null && fOutput.ResponseFor.Count > 0; } }

        public bool IsExpanded { get; set; }

        // IEnumerator - Get next Level item (child item)  
        public virtual object Current { get { return fOutput.ResponseFor[Counter]; } }

        // IEnumerator - Move to next position  
        public bool MoveNext()
        {
            // From the initial -1 the first call moves to 0; a null ResponseFor is empty, as in
            // HasChildren.
            ++Counter; return fOutput.ResponseFor != null && Counter < fOutput.ResponseFor.Count;
        }


        // IEnumerator - Move to initial position  
        public void Reset() { Counter = -1; }

        // IEnumerable - Get enumerator object, moved back to the start so each pass sees all items  
        public IEnumerator GetEnumerator() { Reset(); return this; }
    }
}
