using System;
using System.Collections.Generic;
using System.Windows;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// Class for step-by-step building of a list of properties, that should be monitored.
    /// </summary>
    public class MonitorItem
    {
        /// <summary>
        /// The owner type, which controls the Property.
        /// </summary>
        /// <value>The type of the owner.</value>
        public Type OwnerType { get; set; }

        /// <summary>
        /// The name of the property.
        /// </summary>
        /// <value>The property.</value>
        public String Property { get; set; }
    }

    /// <summary>
    /// A plain list of owner type and property pairs to watch, plus the element whose unloaded
    /// event is listened on. Entries are not checked for nulls or duplicates.
    /// </summary>
    public class MonitorItemList : List<MonitorItem>
    {
        /// <summary>
        /// The element to listen on the unloaded event.
        /// </summary>
        /// <value>The unload controller.</value>
        public DependencyObject UnloadController { get; set; }
    }
}
