/*
 * Per-socket settings with a Defaults value: no buffer size set, NoDelay on, a 60-second send
 * timeout and binding to IPAddress.Any.
 */
using Welbelio;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Net;
using System.Runtime.CompilerServices;
using static Welbelio.TaskEx;


namespace Welbelio.SPChannel.Transport.Sockets
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public struct SocketOptions
    {
        public int? BufferSize;
        public bool NoDelay;
        public TimespanEx TxTimeout;
        public IPAddress[] BindIP;

        /// <summary>
        /// Copies of Defaults are separate structs but share its single BindIP array, so changing
        /// an element of that array changes it for every copy.
        /// </summary>
        public static readonly SocketOptions Defaults = new SocketOptions()
        {
            BufferSize = null,
            NoDelay = true,
            TxTimeout = TimespanEx.FromSeconds(60),
            BindIP = new IPAddress[] { IPAddress.Any },
        };
    }
}
