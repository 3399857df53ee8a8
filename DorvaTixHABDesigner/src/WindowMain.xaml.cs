using System.Windows;
using System.Windows.Input;
using DorvaTix.UndoSystem;

namespace DorvaTix.HAB.Designer
{
    /// <summary>
    /// The designer's main window. Its UndoStore records the changes and gives the window the Undo
    /// and Redo command bindings, which WindowManager copies to the floating windows.
    /// </summary>
    public partial class WindowMain : Window
    {
        private static WindowMain fCurrent;
        private object fFocused;

        public WindowMain()
        {
            fCurrent = this;
            InitializeComponent();
            UndoStore store = new UndoStore();
            store.GetFocused += Store_GetFocused;
            store.SetFocused += Store_SetFocused;
            UndoStore.SetStore(this, store);
            UndoStore.SetManager(this, store);
        }

        public static WindowMain Current
        {
            get { return fCurrent; }
        }

        /// <summary>
        /// Keeps the element that got focus, in this window or a floating one.
        /// </summary>
        public void DockingControl_GotFocus(object sender, RoutedEventArgs e)
        {
            fFocused = e.OriginalSource;
        }

        private void Store_GetFocused(object sender, UndoStoreEventArgs e)
        {
            e.Value.FocusedElement = fFocused;
        }

        /// <summary>
        /// Gives keyboard focus back to the element that had it when the item was made, before the
        /// item runs.
        /// </summary>
        private void Store_SetFocused(object sender, UndoStoreEventArgs e)
        {
            IInputElement focused = e.Value.FocusedElement as IInputElement;
            if (focused != null)
            {
                Keyboard.Focus(focused);
            }
        }
    }
}
