using System;
using DorvaTix.UndoSystem.Interfaces;
using DorvaTix.Data;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Class for <see cref="UndoItem"/> objects that contain undo information for a property. This class can be inherited to use constructors for storing
    /// properties and their old values.
    /// </summary>
    public class PropertyUndoItem : UndoItem
    {
        /// <summary>
        /// The args must not be null. The old value, source and property name are copied out once,
        /// here.
        /// </summary>
        public PropertyUndoItem(PropertyChangingEventArgs aValue)
        {
            if (aValue != null)
            {
                this.Value = aValue.OldValue;
                this.Source = aValue.OrignalSource;
                this.Property = aValue.PropertyName;
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        public PropertyUndoItem(Object source, String prop, Object value)
        {
            // Source and property name must not be null. Value may be null, so a property can be
            // restored to null.
            if (source != null && prop != null)
            {
                this.Value = value;
                this.Source = source;
                this.Property = prop;
            }
            else
            {
                throw new ArgumentNullException();
            }
        }

        /// <summary>
        /// Gets the value.
        /// </summary>
        public Object Value { get; private set; }

        /// <summary>
        /// Gets/sets the source of the property to undo. This could be an object or a primitive.
        /// </summary>
        public Object Source { get; internal set; }

        /// <summary>
        /// Gets/sets the name of the undone property.
        /// </summary>
        public String Property { get; internal set; }

        #region UndoItem
        /// <summary>
        /// Performs the actual item execution.
        /// </summary>
        /// <param name="aCaller">The base source.</param>
        public override void Execute(UndoStore aCaller)
        {
            // The property is looked up on the runtime type and must be public and writable. A
            // missing name makes GetProperty return null, and the call then fails.
            Type sType = this.Source.GetType();
            sType.GetProperty(this.Property).SetValue(this.Source, this.Value, null);
        }

        /// <summary>
        /// Determines whether the target of this object has the same target, that the passed object has.
        /// </summary>
        /// <param name="toCompare">The to compare.</param>
        /// <returns>
        /// 	<c>true</c> if [has same target] [the specified to compare]; otherwise, <c>false</c>.
        /// </returns>
        public override bool HasSameTarget(UndoItem toCompare)
        {
            PropertyUndoItem other = toCompare as PropertyUndoItem;
            // Same target means the same source instance and the same property name. Values are
            // not compared, so two changes of one property match.
            return other != null && other.Source == this.Source && other.Property == this.Property;
        }

        /// <summary>
        /// Determines whether the origin of this instance also stores the data of the passed object.
        /// </summary>
        /// <param name="source">The source.</param>
        /// <returns>
        /// 	<c>true</c> if [stores data from] [the specified source]; otherwise, <c>false</c>.
        /// </returns>
        public override bool StoresDataFrom(Object source)
        {
            // Only the source reference is compared, so this item matches any property change on
            // that same object.
            return (this.Source == source);
        }
        #endregion UndoItem
    }
}
