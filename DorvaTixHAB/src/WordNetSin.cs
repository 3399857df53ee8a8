/*
 * Declares event handler delegate types. Each takes the object raising the event as sender, plus
 * its own event-argument class, so subscribers receive data specific to that event.
 */
namespace DorvaTix.HAB
{
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.IO;
    using System.Linq;
    using System.Text;
    using System.Xml;

    public delegate void NewMetaTypeEventHandler(object sender, NewMetaTypeEventArgs e);

    public delegate void NewObjectEventHandler(object sender, NewObjectEventArgs e);

    public delegate void NewRelationshipEventHandler(object sender, NewRelationshipEventArgs e);

    /// <summary>
    /// Its name lacks the EventHandler suffix, but it keeps the same sender-plus-arguments shape as
    /// the other delegates here.
    /// </summary>
    public delegate void NewRootHandler(object sender, NewRootEventArgs e);

    public delegate void PosGroupEventHandler(object sender, PosGroupEventArgs e);

    public delegate void WordNetEventHandler(object sender, WordNetEventArgs e);
}
