using System;

namespace DorvaTix.UndoSystem.Interfaces
{
    /// <summary>
    /// EventArgs for all PreviewChanging-Events regarding Properties. This class should be inherited to provide additional functionalities and use in
    /// PropertyChanging-Events.
    /// </summary>
    public class PropertyChangingEventArgs : NotifyChangingEventArgs
    {
        private String fProp;
        private Object fOld;
        private Object fNew;

        /// <summary>
        /// Creates a new instance of the <see cref="PropertyChangingEventArgs"/> class. 
        /// </summary>
        public PropertyChangingEventArgs(Object orSource, String propertyName, Object oldValue, Object newValue)
            : base(orSource)
        {
            // Nothing is validated. PropertyUndoItem later restores OldValue through PropertyName
            // on OrignalSource by reflection, so the name must match a public property of that
            // source.
            this.fProp = propertyName;
            this.fOld = oldValue;
            this.fNew = newValue;
        }

        /// <summary>
        /// The name of the changing property.
        /// </summary>
        public String PropertyName
        {
            get
            {
                return fProp;
            }
            // All setters are public, so any handler that receives these args can replace the name
            // or either value.
            set
            {
                fProp = value;
            }
        }

        /// <summary>
        /// The value before changing.
        /// </summary>
        public Object OldValue
        {
            get
            {
                return fOld;
            }
            set
            {
                fOld = value;
            }
        }

        /// <summary>
        /// The value, that the property should be changed to.
        /// </summary>
        public Object NewValue
        {
            get
            {
                return fNew;
            }
            set
            {
                fNew = value;
            }
        }
    }
}
