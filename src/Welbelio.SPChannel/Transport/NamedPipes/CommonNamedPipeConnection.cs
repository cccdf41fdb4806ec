/*
 * Shared base for both ends of a named-pipe channel. AddNamedPipeLink wraps a connected pipe and
 * its streams in a NamedPipeLinkInfo and registers it, and RemoveNamedPipeLink drops the current
 * link only when that link holds the given pipe.
 */
using Welbelio;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport;
using Welbelio.SPChannel.Transport.NamedPipes;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.IO.Pipes;
using System.Runtime.CompilerServices;

namespace Welbelio.SPChannel.Transport.NamedPipes
{
    using static Client;
    using static TaskEx;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CommonNamedPipeConnection : CommonStreamConnection<NamedPipeLinkInfo>
    {
        public CommonNamedPipeConnection(bool IsServerSide, Protocol Protocol, IList<ISerializer> Serializers) : base(IsServerSide, Protocol, Serializers)
        {
        }

        protected internal async Task<NamedPipeLinkInfo> AddNamedPipeLink(PipeStream NamedPipe, Stream streamReader, Stream streamWriter)
        {
            NamedPipeLinkInfo newLink = new NamedPipeLinkInfo()
            {
                NamedPipe = NamedPipe,

                NetReaderStream = streamReader,
                NetWriterStream = streamWriter,

                IsLoopback = true
            };

            // The link is marked loopback because pipes on this transport are local. Returns null
            // when _AddLink refuses the link.
            return (await _AddLink(newLink) == true) ? newLink : null;
        }
        protected internal async Task RemoveNamedPipeLink(PipeStream NamedPipe, string message)
        {
            var channel = base.socketLink;
            if (channel == null) return;

            // Comparing pipes stops a failure on a pipe that has already been replaced from
            // tearing down the newer link.
            if (channel.NamedPipe != NamedPipe) return; // the specified NamedPipe is not this one

            await RemoveLink(channel, message);
        }
    }
}
