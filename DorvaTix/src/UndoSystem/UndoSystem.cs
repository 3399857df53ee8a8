using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using DorvaTix.Data;
using System.Windows.Input;
using Infralution.Licensing;
using System.Threading;
using System.Windows.Interop;
using System.Windows.Media;
using System.Xml.Serialization;
using DorvaTix.UndoSystem.Interfaces;

namespace DorvaTix.UndoSystem
{
    [LicenseProvider(typeof(EncryptedLicenseProvider))]
    public class UndoStore : DependencyObject, IDisposable, IUndoManager 
    {
        // Fields
        private NotifyCollectionChangingEventHandler fDataCollectionChanging;
        private List<UndoItem> fRedoData = new List<UndoItem>();
        private List<UndoItem> fUndoData = new List<UndoItem>();
        private Stack<UndoItemGroup> fUndoGroupStack = new Stack<UndoItemGroup>();
        private Stack<UndoState> fUndoState = new Stack<UndoState>();
        private Interfaces.PropertyChangingEventHandler fPropChangingInternal;
        private System.ComponentModel.PropertyChangingEventHandler fPropChangingExternal;
        private StreamChangingEventHandler fStreamChanging;
        /// <summary>
        /// The merge window starts from when the store is created.
        /// </summary>
        private DateTime fLastUndoData = DateTime.Now;
        private double fMaxSecBetweenUndo;
        private Stack<bool> fUniqueList = new Stack<bool>();
        private static EncryptedLicense fLicense;
        internal static bool fInDesignMode;
        private Dictionary<DependencyObject, DPValues> fPrevValues = new Dictionary<DependencyObject, DPValues>();
        // Events
        public event UndoStoreHandler PreviewUndoStoreChanged;
        public event UndoStoreHandler UndoStoreChanged;
        public event UndoStoreHandler UndoPerformed;
        public event UndoStoreHandler PreviewUndoPerformed;
        public event UndoStoreHandler RedoPerformed;
        public event UndoStoreHandler PreviewRedoPerformed;
        public event UndoStoreHandler GetFocused;
        public event UndoStoreHandler SetFocused;
        // Constructors
        public UndoStore()
        {
            fDataCollectionChanging = new NotifyCollectionChangingEventHandler(Data_CollectionChanging);
            fPropChangingInternal = new Interfaces.PropertyChangingEventHandler(Data_PropertyChangingInternal);
            fPropChangingExternal = new System.ComponentModel.PropertyChangingEventHandler(Data_PropertyChangingExternal);
            fStreamChanging = new StreamChangingEventHandler(Data_StreamChanging);
            CheckLicense();
            // Base entry so that Peek on fUniqueList never meets an empty stack. Outside any
            // group, IsCurrentGroupUnique is false.
            fUniqueList.Push(false);
        }
        // Static Fields
        public static readonly DependencyProperty ManagerProperty = DependencyProperty.RegisterAttached("Manager", typeof(IUndoManager), typeof(UndoStore), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnManagerChanged)));
        public static readonly DependencyProperty MonitorsProperty = DependencyProperty.RegisterAttached("Monitors", typeof(MonitorItemList), typeof(UndoStore), new FrameworkPropertyMetadata(null, new PropertyChangedCallback(OnMonitorsChanged)));
        public static readonly DependencyProperty StoreProperty = DependencyProperty.RegisterAttached("Store", typeof(UndoStore), typeof(UndoStore), new FrameworkPropertyMetadata(null, FrameworkPropertyMetadataOptions.Inherits, new PropertyChangedCallback(OnStoreChanged)));
        private static string LICENSE_SECRET_NAME = "LICENSE_SECRET_NAME_PLACEHOLDER";
        private static string LICENSE_PARAMETERS = "<LicenseParameters><RSAKeyValue><Modulus>suGAYdmWbAtfbq94n13ghjl42J5vaFxLeBKayLV52FdKhrdXNleJaWL2GeN/hFcX+DQ2Qlhl6LOVHjsvrIiK0QU+x/MC7ECPt8QQ0WEs3saI/gboKaaFJlbJ5j58K2rN4FDPNlr2khOkvchLR8LE2FM9Nndeq9fQqjlXG7OEFpE=</Modulus><Exponent>AQAB</Exponent></RSAKeyValue><DesignSignature>Cp4+0aBspQ3pTBxGgCe1GGHWFnpNWPCf7m29K9TvdJj9WuVxGzjoxynFIudwcW3c6Q7tO1v/VB1BQ0oGer5NXqxfDOV+6J7GoaaWbdkGxPL9OMJV7D0w+0c2sbw8ll0amklM1gyuTE8H+e8RytxN86AQlwpmTLgr8gKG9ZjHBpU=</DesignSignature><RuntimeSignature>US+pTELpE7cd7ma+JKe3OysEq8KcKe8D3sd2zDoTFCaKZw8sElkExd1aiSvGDG10Ap+TLmXdDICulzI8EfIP975MzAxHOph92Pm9cEO7f+9G3NGrpXw+wLnNvIsE2oCZqe56y7kAEkApKueQX5BGefn8aOPxmqKBrT7i2Q7yflw=</RuntimeSignature><KeyStrength>10</KeyStrength><ChecksumProductInfo>True</ChecksumProductInfo></LicenseParameters>";
        /// <summary>
        /// By default at most 255 top-level undo steps are kept.
        /// </summary>
        public static readonly DependencyProperty MaxUndoLevelProperty = DependencyProperty.Register("MaxUndoLevel", typeof(int), typeof(UndoStore), new UIPropertyMetadata(255));

        // Properties
        public double MaxSecBetweenUndo
        {
            get
            {
                return fMaxSecBetweenUndo;
            }
            set
            {
                fMaxSecBetweenUndo = value;
            }
        }

        public int MaxUndoLevel
        {
            get
            {
                return (int)GetValue(MaxUndoLevelProperty);
            }
            set
            {
                SetValue(MaxUndoLevelProperty, value);
            }
        }

        public bool IsCurrentGroupUnique
        {
            get { return fUniqueList.Peek(); }
        }
        /// <summary>
        /// All undo items that have been registred as redo items
        /// </summary> 
        public List<UndoItem> RedoData
        {
            get { return fRedoData; }
        }
        /// <summary>
        /// All undo items that have been registred
        /// </summary>
        public List<UndoItem> UndoData
        {
            get { return fUndoData; }
        }
        /// <summary>
        /// Stack with the current state of the UndoStore. 
        /// </summary>
        [XmlIgnore]
        public Stack<UndoState> UndoStateStack
        {
            get { return fUndoState; }
            internal set { fUndoState = value; }
        }
        /// <summary>
        /// Current state of the UndoStore. This state determines how changes should be saved 
        /// in the UndoStore.
        /// </summary>
        public UndoState CurrentState
        {
            get
            {
                // With no state pushed, changes are recorded as normal edits.
                if (fUndoState.Count > 0)
                    return fUndoState.Peek();
                else
                    return UndoState.none;
            }
        }
        /// <summary>
        /// Gets or sets the Manager attached property for the target element.
        /// </summary>
        public static void SetManager(UIElement element, IUndoManager value)
        {
            element.SetValue(ManagerProperty, value);
        }
        public static IUndoManager GetManager(UIElement element)
        {
            return (IUndoManager)element.GetValue(ManagerProperty);
        }
        private static void OnManagerChanged(DependencyObject aSender, DependencyPropertyChangedEventArgs e)
        {
            UIElement el = aSender as UIElement;
            if (el != null)
            {
                IUndoManager value = e.OldValue as IUndoManager;
                if (value != null)
                {
                    // Moves the Undo and Redo bindings from the old manager to the new one.
                    // Removal works because each manager returns the same lazily created
                    // CommandBinding instance.
                    el.CommandBindings.Remove(value.UndoCommand);
                    el.CommandBindings.Remove(value.RedoCommand);
                }
                value = e.NewValue as IUndoManager;
                if (value != null)
                {
                    el.CommandBindings.Add(value.UndoCommand);
                    el.CommandBindings.Add(value.RedoCommand);
                }
            }
        }
        
        /// <summary>
        /// Gets or sets the properties to monitor.
        /// </summary>
        public static MonitorItemList GetMonitors(DependencyObject obj)
        {
            return (MonitorItemList)obj.GetValue(MonitorsProperty);
        }
        public static void SetMonitors(DependencyObject obj, MonitorItemList value)
        {
            obj.SetValue(MonitorsProperty, value);
        }
        private static void OnMonitorsChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Nothing is registered until a Store is reachable on the element. OnStoreChanged
            // registers the monitors once the store arrives.
            UndoStore store = GetStore(sender);
            if (store != null)
            {
                MonitorItemList oldValue = e.OldValue as MonitorItemList;
                if (oldValue != null)
                {
                    foreach (MonitorItem item in oldValue)
                    {
                        store.RemoveMonitor(sender, item.OwnerType, item.Property);
                    }
                }
                MonitorItemList newValue = e.NewValue as MonitorItemList;
                store.RegisterMonitorList(sender, newValue);
            }
        }
        /// <summary>
        /// Gets or sets the Store attached property for the target element.
        /// </summary>
        public static UndoStore GetStore(DependencyObject obj)
        {
            return (UndoStore)obj.GetValue(StoreProperty);
        }
        public static void SetStore(DependencyObject obj, UndoStore value)
        {
            obj.SetValue(StoreProperty, value);
        }
        private static void OnStoreChanged(DependencyObject sender, DependencyPropertyChangedEventArgs e)
        {
            // Only Visual elements react to a store change, because child cleanup relies on
            // IsAncestorOf.
            Visual visual = sender as Visual;
            if (visual != null)
            {
                UndoStore oldValue = e.OldValue as UndoStore;
                if (oldValue != null)
                {
                    oldValue.RemoveChildrenFromMonitorsList(visual);
                }
                UndoStore newValue = e.NewValue as UndoStore;
                if (newValue != null)
                {
                    newValue.RegisterMonitorList(sender, GetMonitors(sender));
                }
            }        
        }
        private void RemoveChildrenFromMonitorsList(Visual root)
        {
            List<DependencyObject> items = new List<DependencyObject>();
            // The matches are collected first, because SetMonitors leads to RemoveMonitor, which
            // can remove entries from fPrevValues while it is being enumerated.
            foreach (DependencyObject obj in fPrevValues.Keys)
            {
                if (root.IsAncestorOf(obj))
                    items.Add(obj);
            }
            foreach (DependencyObject obj in items)
            {
                SetMonitors(obj, null);
            }
        }
        /// <summary>
        /// Registers value for undo checking. Applies for INotifyPropertyChanging, 
        /// INotifyCollectionChanging and IStreamableObject objects.
        /// </summary>
        public void Register(object value)
        {
            if (value is INotifyCollectionChanging)
                (value as INotifyCollectionChanging).CollectionChanging += fDataCollectionChanging;
            // The else-if makes an object that implements both property-changing interfaces
            // subscribe only once, through the interface from this library.
            if (value is Interfaces.INotifyPropertyChanging)
                (value as Interfaces.INotifyPropertyChanging).PropertyChanging += fPropChangingInternal;
            else if (value is System.ComponentModel.INotifyPropertyChanging)
                (value as System.ComponentModel.INotifyPropertyChanging).PropertyChanging += fPropChangingExternal;
            if (value is INotifyStreamChanging)
                (value as INotifyStreamChanging).StreamChanging += fStreamChanging;
        }
        /// <summary>
        /// Unregisters value that was previously registered by the Register method.
        /// </summary>
        public void Unregister(object value)
        {
            if (value is INotifyCollectionChanging)
                (value as INotifyCollectionChanging).CollectionChanging -= fDataCollectionChanging;
            if (value is Interfaces.INotifyPropertyChanging)
                (value as Interfaces.INotifyPropertyChanging).PropertyChanging -= fPropChangingInternal;
            else if (value is System.ComponentModel.INotifyPropertyChanging)
                (value as System.ComponentModel.INotifyPropertyChanging).PropertyChanging -= fPropChangingExternal;
            if (value is INotifyStreamChanging)
                (value as INotifyStreamChanging).StreamChanging -= fStreamChanging;
        }

        /// <summary>
        /// Registers control for undo checking.
        /// </summary>
        private void RegisterMonitor(DependencyObject sender, Type type, string propName)
        {
            DependencyPropertyDescriptor prop = DependencyPropertyDescriptor.FromName(propName, type, sender.GetType());
            if (prop != null)
            {
                // The TextBox Text property is tracked through TextChanged and the box's own undo
                // actions, not through stored property values.
                if (IsTextProp(prop, sender))
                {
                    TextBoxBase txtBox = (TextBoxBase)sender;
                    txtBox.TextChanged += new TextChangedEventHandler(TextBoxBase_TextChanged);
                    txtBox.Unloaded += new RoutedEventHandler(TextBoxBase_Unloaded);
                }
                else
                {
                    DPValues items;
                    if (!fPrevValues.TryGetValue(sender, out items))
                    {
                        items = new DPValues();
                        fPrevValues.Add(sender, items);
                        if (sender is FrameworkElement)
                            ((FrameworkElement)sender).Unloaded += new RoutedEventHandler(FrameworkEl_Unloaded);
                        else if (sender is FrameworkContentElement)
                            ((FrameworkContentElement)sender).Unloaded += new RoutedEventHandler(FrameworkEl_Unloaded);
                    }
                    // Adding the monitor is queued at Background priority, so it runs after
                    // pending dispatcher work of higher priority, such as layout and binding
                    // updates.
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action<string, DependencyObject, UndoStore>(items.AddMonitor), propName, sender, this);
                }
            }
            else
            {
                // The RichTextBox Document has no descriptor found by FromName, so it is matched
                // by name and tracked through TextChanged.
                if (IsTextProp(propName, sender))
                {
                    TextBoxBase txtBox = (TextBoxBase)sender;
                    txtBox.TextChanged += new TextChangedEventHandler(TextBoxBase_TextChanged);
                    txtBox.Unloaded += new RoutedEventHandler(TextBoxBase_Unloaded);
                }
            }
        }
        private void RegisterMonitorSource(DependencyObject sender, Type type, string propName, DependencyObject unloadMonitor)
        {
            DependencyPropertyDescriptor prop = DependencyPropertyDescriptor.FromName(propName, type, sender.GetType());
            if (prop != null)
            {
                // Without an UnloadController, the store itself is the key, and those monitors are
                // only cleared by Dispose.
                if (unloadMonitor == null)
                    unloadMonitor = this;

                DPValues items;
                if (!fPrevValues.TryGetValue(unloadMonitor, out items))
                {
                    items = new DPValues();
                    fPrevValues.Add(unloadMonitor, items);
                    if (unloadMonitor is FrameworkElement)
                        ((FrameworkElement)unloadMonitor).Unloaded += new RoutedEventHandler(FrameworkEl_Unloaded);
                    else if (unloadMonitor is FrameworkContentElement)
                        ((FrameworkContentElement)unloadMonitor).Unloaded += new RoutedEventHandler(FrameworkEl_Unloaded);
                }
                Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Background, new Action<DependencyPropertyDescriptor, DependencyObject, UndoStore>(items.AddMonitorToSource), prop, sender, this);
            }
        }
        /// <summary>
        /// Unregisters previously registered control.
        /// </summary>
        private void RemoveMonitor(DependencyObject sender, Type type, string propName)
        {
            DependencyPropertyDescriptor prop = DependencyPropertyDescriptor.FromName(propName, type, sender.GetType());
            if (prop != null)
            {
                if (IsTextProp(prop, sender))
                {
                    TextBoxBase txtBox = (TextBoxBase)sender;                                        
                    txtBox.TextChanged -= new TextChangedEventHandler(TextBoxBase_TextChanged);                    
                }
                else
                {
                    DPValues items;
                    if (fPrevValues.TryGetValue(sender, out items))
                    {
                        items.RemoveMonitor(propName, sender);
                        // When an element's last monitor goes, its entry is removed.
                        if (items.Values.Count == 0)
                            fPrevValues.Remove(sender);
                    }
                }
            }
            else
            {
                if (IsTextProp(propName, sender))
                {
                    TextBoxBase txtBox = (TextBoxBase)sender;  
                    txtBox.TextChanged -= new TextChangedEventHandler(TextBoxBase_TextChanged);     
                }
            }
        }
        private bool IsTextProp(DependencyPropertyDescriptor iProp, DependencyObject owner)
        {
            return (owner is TextBox && iProp.DependencyProperty == TextBox.TextProperty);  
        }
        private bool IsTextProp(string name, DependencyObject owner)
        {
            return (owner is RichTextBox && name == "Document");
        }
        /// <summary>
        /// Found when the TextBoxBase has unloaded. 
        /// Is used to clean up undo data and undo data registration. 
        /// </summary>
        private void TextBoxBase_Unloaded(object sender, RoutedEventArgs e)
        {
            TextBoxBase txtBase = sender as TextBoxBase;
            txtBase.Unloaded -= new RoutedEventHandler(TextBoxBase_Unloaded);
            txtBase.TextChanged -= new TextChangedEventHandler(TextBoxBase_TextChanged);
            RemoveUndoDataFor(sender, fUndoData);
            RemoveUndoDataFor(sender, fRedoData);
        }
        /// <summary>
        /// Found when a FrameworkElement or a FrameworkContentElement has unloaded. 
        /// Is used to clean up undo data and undo data registration. 
        /// </summary>
        private void FrameworkEl_Unloaded(object sender, RoutedEventArgs e)
        {
            DPValues items;
            // Stops the monitors and drops the undo and redo items that hold this element's data,
            // so neither ever targets an unloaded element.
            if (fPrevValues.TryGetValue(sender as DependencyObject, out items))
            {
                items.ClearMonitors();
                fPrevValues.Remove(sender as DependencyObject);
            }            
            RemoveUndoDataFor(sender, fUndoData);
            RemoveUndoDataFor(sender, fRedoData);
            if (sender is FrameworkElement)
                ((FrameworkElement)sender).Unloaded -= new RoutedEventHandler(FrameworkEl_Unloaded);
            else if (sender is FrameworkContentElement)
                ((FrameworkContentElement)sender).Unloaded -= new RoutedEventHandler(FrameworkEl_Unloaded);
        }
        private void TextBoxBase_TextChanged(object sender, TextChangedEventArgs e)
        {
            TextBoxBase txtBase = sender as TextBoxBase;
            // In the Blocked state, no changes are recorded.
            if (txtBase != null && CurrentState != UndoState.Blocked)
            {
                // Only Create, Undo and Redo actions are recorded. Merge actions extend an edit
                // unit that the text box already has.
                if (e.UndoAction == UndoAction.Create || e.UndoAction == UndoAction.Redo || e.UndoAction == UndoAction.Undo)
                {                    
                    TextBoxUndoItem item = new TextBoxUndoItem(txtBase);
                    AddToUndoList(item);
                }
            }
        }
        /// <summary>
        /// Registers all items of a MonitorItemList for the sender.
        /// </summary>
        private void RegisterMonitorList(DependencyObject sender, MonitorItemList list)
        {
            if (list != null)
            {
                if (list.UnloadController == null)
                {
                    foreach (MonitorItem item in list)
                    {
                        RegisterMonitor(sender, item.OwnerType, item.Property);
                    }
                }
                else
                {
                    foreach (MonitorItem item in list)
                    {
                        RegisterMonitorSource(sender, item.OwnerType, item.Property, list.UnloadController);
                    }
                }
            }
        }
        /// <summary>
        /// Removes all UndoItems that stores the state of the data.
        /// </summary> 
        private void RemoveUndoDataFor(object data, IList<UndoItem> list)
        {
            // Indices are collected first and removed from the highest down. This keeps the list
            // unchanged during enumeration and keeps the lower indices valid while removing.
            // Groups that end up empty are removed as well.
            List<int> deleteItems = new List<int>();
            int index = 0;
            foreach (UndoItem item in list)
            {
                if (item is UndoItemGroup)
                {
                    RemoveUndoDataFor(data, ((UndoItemGroup)item).Value);
                    if (((UndoItemGroup)item).Value.Count == 0)
                        deleteItems.Add(index);
                }
                else if (item.StoresDataFrom(data))
                    deleteItems.Add(index);
                index++;
            }
            for (int i = deleteItems.Count - 1; i >= 0; i--)
            {
                list.RemoveAt(deleteItems[i]);
            }
        }

        /// <summary>
        /// Returns true when a listener cancelled storing the item.
        /// </summary>
        protected virtual bool OnPreviewUndoStoreChanged(UndoItem value, IList<UndoItem> list)
        {
            if (PreviewUndoStoreChanged != null)
            {
                UndoStoreEventArgs e = new UndoStoreEventArgs(value, list);
                PreviewUndoStoreChanged(this, e);
                return e.IsCanceled;
            }
            return false;
        }
        protected virtual void OnUndoStoreChanged(UndoItem value, IList<UndoItem> list)
        {
            if (UndoStoreChanged != null)
                UndoStoreChanged(this, new UndoStoreEventArgs(value, list));
        }
        protected virtual void OnUndoPerformed(UndoItem value, IList<UndoItem> list)
        {
            if (UndoPerformed != null)
                UndoPerformed(this, new UndoStoreEventArgs(value, list));
            UndoHelper.OnUndoPerformed(this, value, list);
        }
        protected virtual void OnRedoPerformed(UndoItem value, IList<UndoItem> list)
        {
            if (RedoPerformed != null)
                RedoPerformed(this, new UndoStoreEventArgs(value, list));
            UndoHelper.OnRedoPerformed(this, value, list);
        }
        internal void OnItemExecuted(UndoItem value, IList<UndoItem> list)
        {
            if (CurrentState == UndoState.Undoing)
                OnUndoPerformed(value, list);
            else
                OnRedoPerformed(value, list);
        }
        /// <summary>
        /// Any state other than Undoing is treated as a redo.
        /// </summary>
        internal bool OnPreviewItemExecuted(UndoItem value, IList<UndoItem> list)
        {
            if (CurrentState == UndoState.Undoing)
                return OnUndoPreviewPerformed(value, list);
            else
                return OnPreviewRedoPerformed(value, list);
        }
        /// <summary>
        /// A listener can cancel first. Otherwise UndoHelper decides. A true result cancels the
        /// step.
        /// </summary>
        protected virtual bool OnPreviewRedoPerformed(UndoItem value, IList<UndoItem> list)
        {
            UndoStoreEventArgs e = new UndoStoreEventArgs(value, list);
            if (PreviewRedoPerformed != null)
            {
                PreviewRedoPerformed(this, e);
                if (e.IsCanceled)
                    return true;
            }
            return UndoHelper.OnPreviewRedoPerformed(this, value, list);
        }
        protected virtual bool OnUndoPreviewPerformed(UndoItem value, IList<UndoItem> list)
        {
            UndoStoreEventArgs e = new UndoStoreEventArgs(value, list);
            if (PreviewUndoPerformed != null)
            {
                PreviewUndoPerformed(this, e);
                if (e.IsCanceled)
                    return true;
            }
            return UndoHelper.OnPreviewUndoPerformed(this, value, list);
        }

        /// <summary>
        /// Performs undo of the UndoItem that is on the top of the UndoData stack. This method 
        /// removes the item form UndoData list and adds it to the RedoData list either as a 
        /// UndoItem or a RedoItem
        /// </summary>
        public void Undo()
        {
            // The item is taken off UndoData before it runs. Undoing is pushed so that changes
            // made by running it are recorded as redo items. The finally block keeps the state
            // stack balanced if execution throws.
            if (UndoData.Count > 0)
            {
                UndoStateStack.Push(UndoState.Undoing);
                try
                {
                    UndoItem item = UndoData[UndoData.Count - 1];
                    UndoData.RemoveAt(UndoData.Count - 1);
                    item.InternalExecute(this, UndoData);
                    OnSetFocused(item);
                }
                finally
                {
                    UndoStateStack.Pop();
                }
            }
        }
        /// <summary>
        /// Performs redo of the RedoItem that is on the top of the RedoData stack. This method 
        /// removes the item form RedoData list and adds it to the UndoData list either as a 
        /// RedoItem or a UndoItem
        /// </summary>
        public void Redo()
        {
            // Mirrors Undo. Under Redoing, changes go back into UndoData without clearing
            // RedoData.
            if (RedoData.Count > 0)
            {
                UndoStateStack.Push(UndoState.Redoing);
                try
                {
                    UndoItem item = RedoData[RedoData.Count - 1];
                    RedoData.RemoveAt(RedoData.Count - 1);
                    item.InternalExecute(this, RedoData);
                    OnSetFocused(item);
                }
                finally
                {
                    UndoStateStack.Pop();
                }
            }
        }

        /// <summary>
        /// Custom items are recorded like any other change, and are ignored while the state is
        /// Blocked.
        /// </summary>
        public void AddCustomUndoItem(UndoItem item)
        {
            if (CurrentState != UndoState.Blocked)
                AddToUndoList(item);
        }
        /// <summary>
        /// Method to add custom undo data. A UndoItem based on the TextUndoItem object. The 
        /// TextUndoItem store the string that is sent as the value argument. When an Undo or Redo 
        /// operation is performed the focused FrameworkElement will also be the target element.
        /// </summary>
        /// <param name="value">The value to be restored when an Undo or Redo operation is performed</param>
        /// <param name="focused">The focused element in UI should be assigend </param>
        public void AddTextUndoData(string value, object focused)
        {
            if (CurrentState != UndoState.Blocked)
            {
                TextUndoItem item = new TextUndoItem(value);
                item.FocusedElement = focused;
                AddToUndoList(item);
            }
        }
        /// <summary>
        /// Helper method internally used to store changes in the UndoStore
        /// </summary>
        protected internal void AddToUndoList(UndoItem value)
        {
            AddToUndoList(value, CurrentState);
        }
        /// <summary>
        /// The method used internally to store a value in the UndoItem list.
        /// </summary> 
        protected internal virtual void AddToUndoList(UndoItem iNew, UndoState state)
        {
            // Focus is captured only on the dispatcher thread, since reading UI focus elsewhere is
            // not allowed. Groups capture focus in BeginUndoGroup, and nested items take the
            // group's focus, so only a top-level, non-group item without a focused element raises
            // GetFocused here.
            if (Thread.CurrentThread == this.Dispatcher.Thread)
            {
                if (fUndoGroupStack.Count == 0 && iNew.FocusedElement == null && !(iNew is UndoItemGroup))
                    OnGetFocused(iNew);
            }
            
            IList<UndoItem> list;             
            // While an undo runs, any change it causes is its inverse. That change goes into
            // RedoData, or into the open group, without the NeedToStore merge check, so the redo
            // step is never dropped.
            if (state == UndoState.Undoing)
            {
                list = fUndoGroupStack.Count == 0 ? this.RedoData : fUndoGroupStack.Peek().Value;
                if (!OnPreviewUndoStoreChanged(iNew, list))
                {
                    list.Add(iNew);                    
                    OnUndoStoreChanged(iNew, list);
                }
            }
            else
            {
                list = fUndoGroupStack.Count == 0 ? this.UndoData : fUndoGroupStack.Peek().Value;
                if (this.NeedToStore(iNew, list) && !OnPreviewUndoStoreChanged(iNew, list))
                {                    
                    list.Add(iNew);
                    // Trimming, clearing redo and the change notification happen only for
                    // top-level items. Items added to an open group wait until EndUndoGroup adds
                    // the whole group.
                    if (list == this.UndoData) // we have to operate with RedoData, UndoData etc                       
                    {
                        // Drops the oldest entries first. With MaxUndoLevel 255 and a 256th item,
                        // index 0 is removed. The Count > 0 test ends the loop even when
                        // MaxUndoLevel is zero or negative, which empties the list.
                        while (this.UndoData.Count > 0 && this.UndoData.Count > this.MaxUndoLevel)
                        {
                            this.UndoData.RemoveAt(0);
                        }
                        // remove all items from Redo list as it is no longer valid
                        if (state != UndoState.Redoing)
                            this.RedoData.Clear();
                        OnUndoStoreChanged(iNew, list);
                    }
                }
                // The timestamp is updated even when NeedToStore rejected the item. The merge
                // window therefore counts from the last change, not the last stored one, and a
                // steady run of edits keeps merging.
                fLastUndoData = DateTime.Now;
            }
        }
        protected virtual void OnGetFocused(UndoItem value)
        {
            if (GetFocused != null)
                GetFocused(this, new UndoStoreEventArgs(value, null));
        }
        protected internal virtual void OnSetFocused(UndoItem value)
        {
            if (SetFocused != null)
                SetFocused(this, new UndoStoreEventArgs(value, null));
        }
        
        private bool NeedToStore(UndoItem aItem, IList<UndoItem> list)
        {
            // During undo and redo every item is stored, so the history stays complete.
            if (CurrentState != UndoState.Redoing && CurrentState != UndoState.Undoing)
            {
                // In a unique group only the first change per target is kept, which preserves the
                // oldest value. Later changes to a target already in the list are dropped.
                if (fUniqueList.Peek())
                {
                    foreach (UndoItem item in list)
                    {
                        if (aItem.HasSameTarget(item))
                            return false;
                    }
                    return true;
                }
                else
                {
                    // Outside unique groups, a change to the same target as the last item within
                    // MaxSecBetweenUndo seconds is dropped, so the earlier value stands. With 1.5
                    // and a change 0.4 s after the previous one on the same target, nothing is
                    // stored. Zero or less turns merging off.
                    double time = MaxSecBetweenUndo;
                    if (list.Count > 0 && time > 0)
                    {
                        TimeSpan span = DateTime.Now - fLastUndoData;
                        if (span.TotalSeconds < time)
                            return !aItem.HasSameTarget(list[list.Count - 1]);
                    }
                }
            }
            return true;
        }
        /// <summary>
        /// Begins a list of UndoItems that are stored in one group. When an Undo or Redo is performed
        /// all UndoItems will be restored to the stored state. The actual order of undo or redo,
        /// depends on the value of the isReversed argument. To end the group, EndUndoGroup method should  be called.
        /// </summary>
        /// <param name="unique">Limites the group to only include UndoItems that doesn't restore 
        /// the state element</param>
        /// <param name="isReversed">Determines the order of execution</param>
        public void BeginUndoGroup(bool unique, bool isReversed)
        {
            UndoItemGroup item = new UndoItemGroup();
            item.IsReversed = isReversed;
            item.Value = new List<UndoItem>();
            // Only the outermost group asks for focus. Inner groups are restored as part of it.
            if (fUndoGroupStack.Count == 0)
                OnGetFocused(item);
            fUndoGroupStack.Push(item);
            fUniqueList.Push(unique);
        }
        /// <summary>
        /// Begins a list of UndoItems that are stored in one group. When an Undo or Redo is performed
        /// all UndoItems will be restored to the stored state. The actual order of undo or redo,
        /// is always reversed to the original change order (the last change will be performed first). 
        /// To end the group, EndUndoGroup method should be called.
        /// </summary>
        /// <param name="unique">Limites the group to only include UndoItems that doesn't restore 
        /// the state element</param>
        public void BeginUndoGroup(bool unique)
        {
            UndoItemGroup item = new UndoItemGroup();
            item.Value = new List<UndoItem>();
            item.IsReversed = true;
            if (fUndoGroupStack.Count == 0)
                OnGetFocused(item);
            fUndoGroupStack.Push(item);
            fUniqueList.Push(unique);
        }
        /// <summary>
        /// Begins a list of UndoItems that are stored in one group. When an Undo or Redo is performed
        /// all UndoItems will be restored to the stored state. The actual order of undo or redo,
        /// is always reversed to the original change order (the last change will be performed first). 
        /// To end the group, EndUndoGroup method should be called.
        /// </summary>
        public void BeginUndoGroup()
        {
            UndoItemGroup item = new UndoItemGroup();
            item.Value = new List<UndoItem>();
            item.IsReversed = true;
            if (fUndoGroupStack.Count == 0)
                OnGetFocused(item);
            fUndoGroupStack.Push(item);
            fUniqueList.Push(false);
        }
        /// <summary>
        /// Ends an UndoItem list that have been started by BeginUndoGroup method. 
        /// </summary>
        public void EndUndoGroup()
        {
            EndUndoGroup(CurrentState);
        }
        /// <summary>
        /// Ends an UndoItem list that have been started by BeginUndoGroup method. Allows the current state of the
        /// UndoManager to be overriden by the state argument.
        /// </summary>
        /// <param name="state">The state in which the changes in the UndoItemGroup should be captured</param>
        public void EndUndoGroup(UndoState state)
        {
            // An EndUndoGroup without a matching Begin is ignored. The unique flag is popped
            // together with the group, so both stacks stay the same depth.
            if (fUndoGroupStack.Count > 0)
            {
                UndoItemGroup item = fUndoGroupStack.Pop();
                fUniqueList.Pop();
                // An empty group adds nothing, and a one-item group is added as that item alone.
                if (item.Value.Count > 0)
                {
                    // groups with only 1 value shouldn't be grouped
                    if (item.Value.Count == 1)
                        AddToUndoList(item.Value[0], state);
                    else
                        AddToUndoList(item, state);
                }
            }
        }
        /// <summary>
        /// Local method for handling of changes in registered properties.
        /// </summary>
        protected virtual void Data_PropertyChangingInternal(object sender, Interfaces.PropertyChangingEventArgs e)
        {
            if (CurrentState != UndoState.Blocked)
            {
                PropertyUndoItem item = new PropertyUndoItem(e);
                AddToUndoList(item);
            }
        }
        protected virtual void Data_CollectionChanging(object sender, CollectionChangingEventArgs e)
        {
            if (CurrentState != UndoState.Blocked)
            {
                CollectionUndoItem item = new CollectionUndoItem(e);
                AddToUndoList(item);
            }
        }
        /// <summary>
        /// Local method for handling of changes in INotifyPropertyChanging properties.
        /// </summary>
        void Data_PropertyChangingExternal(object sender, System.ComponentModel.PropertyChangingEventArgs e)
        {
            // A null or empty PropertyName, which stands for all properties, has no single value
            // to store, so it is not recorded.
            if (CurrentState != UndoState.Blocked && !String.IsNullOrEmpty(e.PropertyName))
            {
                Type type = sender.GetType();
                // Reads the value before the change through reflection. If PropertyName matches no
                // public property, GetProperty returns null and this line throws.
                PropertyUndoItem item = new PropertyUndoItem(sender, e.PropertyName, type.GetProperty(e.PropertyName).GetValue(sender, null));
                AddToUndoList(item);
            }
        }
        /// <summary>
        /// Local method for handling of changes in IStreamableObject types.
        /// </summary>
        protected virtual void Data_StreamChanging(object sender, StreamChangingEventArgs e)
        {
            if (CurrentState != UndoState.Blocked)
            {
                StreamUndoItem item = e.GetUndoData();
                // A stream change that gives no undo data is not recorded.
                if (item != null)
                    AddToUndoList(item);
            }
        }
        // Methods
        private void CheckLicense()
        {
            EncryptedLicenseProvider.SetParameters(LICENSE_PARAMETERS);
            fInDesignMode = LicenseManager.UsageMode == LicenseUsageMode.Designtime;
            if (!BrowserInteropHelper.IsBrowserHosted)
            {
                if (fLicense == null)
                    fLicense = RequestLicense();
            }
        }

        private EncryptedLicense RequestLicense()
        {
            return null;
        }

        // *** IDisposable Members ***
        /// <summary>
        /// Methods inherited from System.IDisposable that handles disposal and clean up.
        /// </summary>
        public void Dispose()
        {
            this.Clean();            
            GC.SuppressFinalize(this);
        }
        private void Clean()
        {
            // Stops every dependency property monitor that is still registered with this store,
            // and unhooks and forgets the elements they were kept for.
            foreach (KeyValuePair<DependencyObject, DPValues> pair in fPrevValues)
            {
                pair.Value.ClearMonitors();
                if (pair.Key is FrameworkElement)
                    ((FrameworkElement)pair.Key).Unloaded -= new RoutedEventHandler(FrameworkEl_Unloaded);
                else if (pair.Key is FrameworkContentElement)
                    ((FrameworkContentElement)pair.Key).Unloaded -= new RoutedEventHandler(FrameworkEl_Unloaded);
            }
            fPrevValues.Clear();
        }        
      
        // Other local fields
        private CommandBinding fUndoCommand;
        private CommandBinding fRedoCommand;
        /// <summary>
        /// A CommandBinding that contains a predefined Undo functionality.
        /// </summary>
        public CommandBinding UndoCommand
        {
            get 
            {
                // Created once, so the same instance can be both added and removed from command
                // bindings.
                if (fUndoCommand == null)
                    fUndoCommand = new CommandBinding(ApplicationCommands.Undo, new ExecutedRoutedEventHandler(Undo_OnExecuted), 
                        new CanExecuteRoutedEventHandler(Undo_CanExecute));
                return fUndoCommand;  
            }
        }
        /// <summary>
        /// A CommandBinding that contains a predefined Redo functionality.
        /// </summary>
        public CommandBinding RedoCommand
        {
            get 
            {
                if (fRedoCommand == null)
                    fRedoCommand = new CommandBinding(ApplicationCommands.Redo, new ExecutedRoutedEventHandler(Redo_OnExecuted), 
                        new CanExecuteRoutedEventHandler(Redo_CanExecute));
                return fRedoCommand; 
            }
        }
        /// <summary>
        /// If the sender is a FrameworkElement or FrameworkContentElement, this method will look
        /// for a UndoStore up in the visual three. Occured Undo actions will be redirected to that UndoStore.
        /// The target of the Undo action must also be inside the same visual tree.
        /// </summary>
        public virtual void Undo_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            // An UndoStore passed as the command parameter takes precedence over the store
            // inherited on the sender.
            UndoStore undoStore = e.Parameter as UndoStore;
            if (undoStore == null && sender is DependencyObject)
            {
                undoStore = GetStore(sender as DependencyObject);
            }
            if (undoStore != null && undoStore.UndoData.Count > 0)
            {
                undoStore.Undo();
            }
            // The command is marked handled even when there is nothing to undo, so it does not
            // route any further.
            e.Handled = true;
        }
        /// <summary>
        /// If the sender is a FrameworkElement or FrameworkContentElement, this method will look
        /// for a UndoStore up in the visual three. If Undo will be avaliable is determined by the
        /// UndoStore that is found on the path of the sender. The target of the Undo action must 
        /// also be inside the same visual tree. 
        /// </summary>
        public virtual void Undo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UndoStore undoStore = e.Parameter as UndoStore;
            if (undoStore == null && sender is DependencyObject)
            {
                undoStore = GetStore(sender as DependencyObject);
            }
            // Undo is enabled only when the resolved store has undo items.
            e.CanExecute = undoStore != null && undoStore.UndoData.Count > 0;
            e.Handled = true;
        }
        /// <summary>
        /// If the sender is a FrameworkElement or FrameworkContentElement, this method will look
        /// for a UndoStore up in the visual three. Occured Redo actions will be redirected to 
        /// that UndoStore. The target of the Redo action must also be inside the same visual tree. 
        /// </summary>
        public virtual void Redo_OnExecuted(object sender, ExecutedRoutedEventArgs e)
        {
            UndoStore undoStore = e.Parameter as UndoStore;
            if (undoStore == null && sender is DependencyObject)
            {
                undoStore = GetStore(sender as DependencyObject);
            }
            if (undoStore != null && undoStore.RedoData.Count > 0)
            {
                undoStore.Redo();
            }
            e.Handled = true;
        }
        /// <summary>
        /// If the sender is a FrameworkElement or FrameworkContentElement, this method will look
        /// for a UndoStore up in the visual three. If Redo will be avaliable is determined by the
        /// UndoStore that is found on the path of the sender. The target of the Redo action must 
        /// also be inside the same visual tree. 
        /// </summary>
        public virtual void Redo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            UndoStore undoStore = e.Parameter as UndoStore;
            if (undoStore == null && sender is DependencyObject)
            {
                undoStore = GetStore(sender as DependencyObject);
            }
            // Redo is enabled only when the resolved store has redo items.
            e.CanExecute = undoStore != null && undoStore.RedoData.Count > 0;
            e.Handled = true;
        }
    }
}
