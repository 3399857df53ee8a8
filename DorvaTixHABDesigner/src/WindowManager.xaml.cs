/*
 * Code-behind for a resource dictionary whose window handlers share the main window's command and
 * input bindings with each loaded window and pass focus events on to the main window's docking
 * focus handler.
 */
using System.Windows;
using System.Collections.Generic;
using DorvaTix.HAB.Designer;

namespace DorvaTix.HAB.Designer
{
    public partial class WindowManager : ResourceDictionary
    {
        public WindowManager()
        {
            InitializeComponent();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window win = sender as Window;

            // The first binding acts as a marker that the bindings were already copied, so a
            // second Loaded event does not add duplicates; empty collections are skipped.
            if (WindowMain.Current.CommandBindings.Count > 0 && !win.CommandBindings.Contains(WindowMain.Current.CommandBindings[0]))
            {
                win.CommandBindings.AddRange(WindowMain.Current.CommandBindings);
            }
            if (WindowMain.Current.InputBindings.Count > 0 && !win.InputBindings.Contains(WindowMain.Current.InputBindings[0]))
            {
                win.InputBindings.AddRange(WindowMain.Current.InputBindings);
            }
        }


        private void Window_gotFocus(object sender, RoutedEventArgs e)
        {
            // Forwards the window's sender and event arguments unchanged.
            WindowMain.Current.DockingControl_GotFocus(sender, e);
        }


    }
}
