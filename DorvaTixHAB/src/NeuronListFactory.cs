/*
 * Pools List<Neuron> buffers. The static Create draws from the pool of the current processor's
 * memory and falls back to a fresh list when no processor is set.
 */
using System;
using System.Collections.Generic;

namespace DorvaTix.HAB
{
    internal class NeuronListFactory
    {
        private const int MAXBUFSIZE = 250;
        private const int MAXCAPACITY = 20;
        

        internal static List<Neuron> Create()
        {
            if (Processor.CurrentProcessor != null) return Processor.CurrentProcessor.Mem.NListFactory.GetBuffer();
            else return new List<Neuron>();
        }

        internal List<Neuron> GetBuffer()
        {
            if (fBuffer.Count > 0)
            {
                List<Neuron> result = fBuffer.Pop();
                result.Clear();
                return result;
            }
            else
            {
                return new List<Neuron>();
            }
        }

        public void Release(List<Neuron> toRelease)
        {
            toRelease.Clear();
            // Large lists are trimmed back to 20 slots so pooled buffers do not hold on to big
            // arrays. For example, a list that grew to capacity 128 is pushed with capacity 20.
            if (toRelease.Capacity > MAXCAPACITY) toRelease.Capacity = MAXCAPACITY;
            fBuffer.Push(toRelease);
        }

        /// <summary>
        /// Release never limits the pool. Compact drops the most recently released surplus lists
        /// until at most 250 remain, and IsMaxBufferSize reports once 250 is reached.
        /// </summary>
        internal void Compact()
        {
            while (fBuffer.Count > MAXBUFSIZE)
            {
                fBuffer.Pop();
            }
        }

        public Boolean IsMaxBufferSize
        {
            get { return fBuffer.Count >= MAXBUFSIZE; }
        }

        #region private members

        private Stack<List<Neuron>> fBuffer = new Stack<List<Neuron>>();

        #endregion////////////////////////////////////////////////////////////

    }
}
