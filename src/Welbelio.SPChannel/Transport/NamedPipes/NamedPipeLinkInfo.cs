/*
 * Link record that holds the pipe of one named-pipe connection. Its connection state is read from
 * the pipe, and closing the link closes, disposes and forgets the pipe.
 */
using Welbelio;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport;
using Welbelio.SPChannel.Transport.NamedPipes;
using System.Collections.Concurrent;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net.Sockets;
using static Welbelio.DebugEx;

namespace Welbelio.SPChannel.Transport.NamedPipes
{
    using System.IO.Pipes;

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class NamedPipeLinkInfo : LinkInfo
    {
        public PipeStream NamedPipe;

        public override bool IsConnected { get => (NamedPipe?.IsConnected ?? false); }

        public override void _onClose(string message)
        {
            // Errors from Close and Dispose are swallowed. Clearing NamedPipe afterwards makes
            // IsConnected report false.
            try
            {
                NamedPipe?.Close();
            }
            catch { }
            try
            {
                NamedPipe?.Dispose();
            }
            catch { }
            NamedPipe = null;
        }
    }
}
