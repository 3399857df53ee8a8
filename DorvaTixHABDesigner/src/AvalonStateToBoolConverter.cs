/*
 * Converts an AvalonDock DockableContentState to a bool and back, so a checkable UI element can
 * show or hide dockable content: Hidden maps to false and every other state to true.
 */
using System;
using System.Windows.Data;
using AvalonDock;

namespace DorvaTix.HAB.Designer
{
    public class AvalonStateToBoolConverter : IValueConverter
    {
        #region IValueConverter Members

        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // The value must be a boxed DockableContentState, because it is cast without a check.
            DockableContentState stateValue = (DockableContentState)value;

            if (stateValue == DockableContentState.Hidden)
            {
                return false;
            }
            else
            {
                return true;
            }
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            bool boolValue = (bool)value;

            // The round trip loses the state: a Floating pane reads as true but converts back to
            // Docked.
            if (boolValue)
            {
                return DockableContentState.Docked;
            }
            else
            {
                return DockableContentState.Hidden;
            }
        }

        #endregion
    }
}
