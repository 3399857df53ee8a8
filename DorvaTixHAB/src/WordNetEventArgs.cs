using System;

namespace DorvaTix.HAB
{
    /// <summary>
    /// The event data of the WordNet import's events, as named by the delegates in WordNetSin.cs.
    /// </summary>
    public class NewMetaTypeEventArgs : EventArgs
    {
    }

    public class NewObjectEventArgs : EventArgs
    {
    }

    public class NewRelationshipEventArgs : EventArgs
    {
    }

    public class NewRootEventArgs : EventArgs
    {
    }

    public class PosGroupEventArgs : EventArgs
    {
    }

    public class WordNetEventArgs : EventArgs
    {
    }
}
