/*
 * Plain holder for a protocol's name, version number and message type list; the list is stored as
 * given, not copied.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using MessagePack;

namespace Welbelio.SPChannel;

[EditorBrowsable(EditorBrowsableState.Never)]
public class Protocol
{
    public readonly string Name;
    public readonly int Version;
    public readonly IList<Type> Types;
    public Protocol(string Name, int Version, IList<Type> Types)
    {
        this.Name = Name;
        this.Version = Version;
        this.Types = Types;
    }
}
