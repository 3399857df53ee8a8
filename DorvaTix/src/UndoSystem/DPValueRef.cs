using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Data;

namespace DorvaTix.UndoSystem
{
    /// <summary>
    /// A proxy object used for creating bindings on non-dependency objects
    /// </summary>
    internal class DPValueRef : DependencyObject
    {
        /// <summary>
        /// The type object serves as the default value of Link, so the first change away from it
        /// can be told apart from a real edit.
        /// </summary>
        private static object InitState
        {
            get { return typeof(DPValueRef); }
        }

        /// <summary>
        /// UndoStore where values are being added to
        /// </summary>
        public UndoStore Store { get; set; }

        #region property Link

        /// <summary>
        /// Register the dependency property
        /// </summary>
        public static readonly DependencyProperty LinkProperty =
            DependencyProperty.Register("Link", typeof(object), typeof(DPValueRef),
                new FrameworkPropertyMetadata(InitState, OnLinkChanged));

        /// <summary>
        /// Property changed callback
        /// </summary>
        private static void OnLinkChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // The first change comes from the binding pushing the source's current value into the
            // proxy; skipping it means attaching a monitor records no undo step.
            if (e.OldValue != InitState)
            {
                /* Once changed we get the old value and add it to the undo list, since we are using a binding to the actual 
                property the binding returns the current value, so we get the last value. */
                DPValueRef r = sender as DPValueRef;
                // The binding's source and path identify the object and property that the undo
                // item will restore.
                Binding b = BindingOperations.GetBinding(r, LinkProperty);
                if (b != null)
                {
                    // e.OldValue is the value before this change, which is what undo must put
                    // back.
                    PropertyUndoItem ui = new PropertyUndoItem(b.Source, b.Path.Path, e.OldValue);
                    r.Store.AddToUndoList(ui);
                }
            }
        }

        /// <summary>
        /// Clr property wrapper
        /// </summary>
        public object Link
        {
            get { return this.GetValue(LinkProperty); }
            set { this.SetValue(LinkProperty, value); }
        }

        #endregion
    }

    /// <summary>
    /// Holds one proxy per property name, and each proxy keeps its binding alive until it is
    /// removed or cleared.
    /// </summary>
    internal class DPValues
    {
        public void AddMonitor(string prop, DependencyObject source, UndoStore store)
        {
            DPValueRef r = new DPValueRef() { Store = store };
            Binding b = new Binding(prop);
            b.Source = source;
            BindingOperations.SetBinding(r, DPValueRef.LinkProperty, b);
            // Dictionary.Add throws ArgumentException if the same property name is monitored
            // twice.
            fValues.Add(prop, r);
        }

        /// <summary>
        /// Copies the target's existing binding so the proxy watches the same source as the
        /// control; if the target has no binding, nothing is monitored.
        /// </summary>
        public void AddMonitorToSource(System.ComponentModel.DependencyPropertyDescriptor prop, DependencyObject target, UndoStore store)
        {
            Binding obinding = BindingOperations.GetBinding(target, prop.DependencyProperty);
            if (obinding != null)
            {
                Binding b = new Binding(obinding.Path.Path);
                // A binding takes only one of the three sources, so only the one that is set is
                // copied.
                if (obinding.ElementName != null)
                    b.ElementName = obinding.ElementName;
                if (obinding.Source != null)
                    b.Source = obinding.Source;
                if (obinding.RelativeSource != null)
                    b.RelativeSource = obinding.RelativeSource;
                b.BindsDirectlyToSource = obinding.BindsDirectlyToSource;
                b.FallbackValue = obinding.FallbackValue;
                b.Converter = obinding.Converter;
                b.ConverterParameter = obinding.ConverterParameter;
                // TwoWay is forced whatever mode the copied binding had.
                b.Mode = BindingMode.TwoWay;

                DPValueRef r = new DPValueRef() { Store = store };
                BindingOperations.SetBinding(r, DPValueRef.LinkProperty, b);
                fValues.Add(prop.Name, r);
            }
        }

        public void RemoveMonitor(string prop, DependencyObject source)
        {
            DPValueRef r;
            // An unknown property name is ignored.
            if (fValues.TryGetValue(prop, out r))
            {
                BindingOperations.ClearBinding(r, DPValueRef.LinkProperty);
                fValues.Remove(prop);
            }
        }

        /// <summary>
        /// Clears all bindings in order to be sure all references are set free
        /// </summary>
        public void ClearMonitors()
        {
            // Bindings are cleared before the proxies are dropped, so no proxy keeps a reference
            // to a source.
            foreach (var item in Values)
                BindingOperations.ClearBinding(item.Value, DPValueRef.LinkProperty);
            Values.Clear();
        }

        private Dictionary<string, DPValueRef> fValues = new Dictionary<string, DPValueRef>();

        public Dictionary<string, DPValueRef> Values
        {
            get { return fValues; }
        }
    }

}
