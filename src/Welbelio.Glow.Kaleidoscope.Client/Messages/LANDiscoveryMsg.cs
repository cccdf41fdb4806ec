/*
 * Message for the LAN discoverer's IDiscoveryMessage, carrying an Id, a Flags word and a
 * PublicKeyHash string. It relies on MessagePack keys only, with no hand-written packing.
 */
using MessagePack;
using static Welbelio.SPChannel.Transport.Sockets.LANDiscoverer;
using System;
using System.ComponentModel;

namespace Welbelio.Glow.Kaleidoscope.Messages;

[MessagePackObject]
[EditorBrowsable( EditorBrowsableState.Never )]
public sealed class LANDiscoveryMsg : ApiMessage, IDiscoveryMessage
{
    #region Properties

    [Key( 0 )]
    public uint Id { get; set; }

    [Key( 1 )]
    public uint Flags { get; set; }

    [Key( 2 )]
    public string PublicKeyHash { get; set; }

    #endregion Properties
}
