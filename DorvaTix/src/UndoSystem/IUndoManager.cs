/*
 * Requires an implementer to expose command bindings for undo and redo.
 */
using System.Windows.Input;


namespace DorvaTix.UndoSystem
{
    public interface IUndoManager
    {
        CommandBinding UndoCommand { get; }

        CommandBinding RedoCommand { get; }
    }
}
