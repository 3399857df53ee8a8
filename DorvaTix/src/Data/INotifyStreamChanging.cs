/*
 * Lets a type raise a StreamChanging event through the handler delegate declared below.
 */
namespace DorvaTix.Data
{
    public interface INotifyStreamChanging
    {
        event StreamChangingEventHandler StreamChanging;
    }

    public delegate void StreamChangingEventHandler(object sender, StreamChangingEventArgs e);
}
