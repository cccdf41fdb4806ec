using System;
using System.Collections.Concurrent;
using System.Collections.Immutable;
using System.ComponentModel;
using System.Linq;
using Welbelio.SPChannel.Channels;

namespace Welbelio.SPChannel.Mesh;


/// <summary>
/// A peer in the mesh, holding every channel that currently connects to it.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public abstract class MeshNodeBase : IDisposable
{
    public HashSetTS<CommonRPCChannel> Channels = new HashSetTS<CommonRPCChannel>();

    public uint NodeId;
    public bool IsOpen => this.MainChannel?.IsOpen ?? false;



    private volatile CommonRPCChannel _ActiveChannel;

    /// <summary>
    /// Returns a channel that can be used for communication
    /// </summary>
    public CommonRPCChannel MainChannel
    {
        get
        {
            // first, let's try without interlock
            var chan = _ActiveChannel;
            // The fast path reads the volatile field without taking the lock; the lock is taken
            // only when the cached channel is no longer usable.
            if (chan != null && !chan.IsDisposed && chan.IsOpen)
                return chan;

            lock (Channels)
            {
                // second, let's try with the active channel
                chan = _ActiveChannel;
                if (chan != null && !chan.IsDisposed && chan.IsOpen)
                    return chan;
                
                // let's remove disposed channel from the list
                if (chan != null && chan.IsDisposed)
                    Channels.Remove(chan);

                // The cache is cleared before the scan, so if no channel is open the next call
                // scans again instead of returning a stale channel.
                _ActiveChannel = null;

                // third, let's loop through all the channels
                foreach(var c in Channels)
                {
                    // Disposed channels are pruned during the scan; this relies on HashSetTS
                    // tolerating removal while it is being enumerated.
                    if (c.IsDisposed)
                        Channels.Remove(c);
                    else if (c.IsOpen)
                        return _ActiveChannel = c;
                }

                // no available channel
                return null;
            }
        }
    }

    #region IDisposable implementation
    public bool IsDisposed { get; private set; }
    ~MeshNodeBase()
    {
        if (!IsDisposed)
            Dispose();
    }

    public void Dispose()
    {
        try
        {
            lock (this)
            {
                if (IsDisposed) return;

                IsDisposed = true;
            }

            GC.SuppressFinalize(this);

            // Each channel is disposed on its own, so one failing Dispose does not leave the rest
            // open.
            foreach (var chan in Channels.GetAndClear())
            {
                try { chan?.Dispose(); }
                catch { }
            }

        }
        catch
        {

        }

    }

    /// <summary>
    /// The value 1 marks a node that was created by a negotiation and has not yet had
    /// OnNodeConnected raised.
    /// </summary>
    internal int __isnew; // meant to be used internally by the Mesh.
    #endregion
}

[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class MeshNode : MeshNodeBase
{
}
