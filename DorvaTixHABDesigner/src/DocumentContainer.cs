/*
 * Empty subclass of AvalonDock's DocumentContent that adds no members or behavior.
 */
using AvalonDock;
using System.Windows;


namespace DorvaTix.HAB.Designer
{
    public class DocumentContainer : DocumentContent
    {
        public DocumentContainer()
        {

        }
    }
}
