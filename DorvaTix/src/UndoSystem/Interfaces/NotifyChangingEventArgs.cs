using System;

namespace DorvaTix.UndoSystem.Interfaces
{
    /// <summary>
    /// EventArgs for all PreviewChanging-Events within the UndoSystem.
    /// </summary>
    public class NotifyChangingEventArgs : EventArgs
    {
        /// <summary>
        /// The source is stored as given, with no null check. The stream event args check its type
        /// themselves in their constructor.
        /// </summary>
        private Object fOrSource;

        /// <summary>
        /// Creates a new instance of the <see cref="NotifyChangingEventArgs"/> class. 
        /// </summary>
        /// <param name="orignalSource">Source of the changing data</param>
        public NotifyChangingEventArgs(Object orignalSource)
        {
            this.fOrSource = orignalSource;
        }

        /// <summary>
        /// Original object, from where the data comes.
        /// </summary>
        public Object OrignalSource
        {
            get
            {
                return this.fOrSource;
            }
            set
            {
                this.fOrSource = value;
            }
        }
    }
}
