using System;
using System.ComponentModel;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using MessagePack;

namespace Welbelio.SPChannel.Transport.Sockets;

/// <summary>
/// UDP discovery of peers on the local network: while sending, the discovery message is
/// broadcast to Port every SendInterval; while receiving, messages of the same type arriving on
/// Port are kept per sender address in DiscoveredEndpoints (when NewEndpointFilter accepts them).
/// The message travels MessagePack-serialized as the run-time type of the given message.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class LANDiscoverer : IDisposable
{
    /// <summary>What a discovery message carries at least: the sender's id (its own messages are ignored) and flags.</summary>
    public interface IDiscoveryMessage
    {
        uint Id { get; set; }
        uint Flags { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DiscoveredEndpoint
    {
        public string IPAddress;
        public IDiscoveryMessage LastDiscoveryMessage;
        public TimespanEx LastSeen;
    }

    public readonly int MaxMessageSize;
    public readonly int Port;
    /// <summary>Where announcements go (the limited broadcast address by default).</summary>
    public readonly IPAddress BroadcastAddress;
    public TimespanEx SendInterval = TimespanEx.FromSeconds(5);

    /// <summary>Decides whether an announcement from ip is kept; null keeps all.</summary>
    public Func<string, IDiscoveryMessage, bool>? NewEndpointFilter;

    public readonly DictionaryTS<string, DiscoveredEndpoint> DiscoveredEndpoints = new();

    private IDiscoveryMessage discoveryMessage;
    private readonly Type messageType;
    private UdpClient? udp;
    private CancellationTokenSource? cts;

    public bool IsRunning { get; private set; }

    public LANDiscoverer(IDiscoveryMessage LANDiscoveryMsg, int MaxMessageSize, int Port, IPAddress? BroadcastAddress = null)
    {
        discoveryMessage = LANDiscoveryMsg ?? throw new ArgumentNullException(nameof(LANDiscoveryMsg));
        messageType = LANDiscoveryMsg.GetType();
        this.MaxMessageSize = MaxMessageSize;
        this.Port = Port;
        this.BroadcastAddress = BroadcastAddress ?? IPAddress.Broadcast;
    }

    /// <summary>The message announced from now on.</summary>
    public void UpdateDiscoveryMessage(IDiscoveryMessage message)
    {
        if (message is not null)
            discoveryMessage = message;
    }

    public void Start(bool startReceiving, bool startSending)
    {
        lock (this)
        {
            if (IsRunning)
                return;

            var client = new UdpClient(AddressFamily.InterNetwork);
            client.Client.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
            client.EnableBroadcast = true;
            client.Client.Bind(new IPEndPoint(IPAddress.Any, startReceiving ? Port : 0));
            udp = client;
            cts = new CancellationTokenSource();
            IsRunning = true;

            if (startReceiving)
                _ = Task.Run(() => receiveLoop(client, cts.Token));
            if (startSending)
                _ = Task.Run(() => sendLoop(client, cts.Token));
        }
    }

    public void Stop()
    {
        lock (this)
        {
            if (!IsRunning)
                return;
            IsRunning = false;
            try { cts?.Cancel(); } catch { }
            try { udp?.Dispose(); } catch { }
            udp = null;
            cts = null;
        }
    }

    public void Dispose() => Stop();

    private async Task sendLoop(UdpClient client, CancellationToken ct)
    {
        var target = new IPEndPoint(BroadcastAddress, Port);
        while (!ct.IsCancellationRequested)
        {
            try
            {
                var msg = discoveryMessage;
                var data = MessagePackSerializer.Serialize(msg.GetType(), msg, Welbelio.Extensions.GeneratedResolvers.Options(false));
                if (data.Length <= MaxMessageSize)
                    await client.SendAsync(data, target, ct).ConfigureAwait(false);
            }
            catch (OperationCanceledException) { return; }
            catch (ObjectDisposedException) { return; }
            catch (Exception ex)
            {
                DebugEx.TraceWarning(ex, "[LANDiscoverer] send failed");
            }

            try { await Task.Delay((TimeSpan)SendInterval, ct).ConfigureAwait(false); }
            catch (OperationCanceledException) { return; }
        }
    }

    private async Task receiveLoop(UdpClient client, CancellationToken ct)
    {
        while (!ct.IsCancellationRequested)
        {
            UdpReceiveResult r;
            try
            {
                r = await client.ReceiveAsync(ct).ConfigureAwait(false);
            }
            catch (OperationCanceledException) { return; }
            catch (ObjectDisposedException) { return; }
            catch (SocketException) when (ct.IsCancellationRequested) { return; }
            catch (Exception ex)
            {
                DebugEx.TraceWarning(ex, "[LANDiscoverer] receive failed");
                continue;
            }

            if (r.Buffer.Length == 0 || r.Buffer.Length > MaxMessageSize)
                continue;

            IDiscoveryMessage? msg;
            try
            {
                msg = MessagePackSerializer.Deserialize(messageType, r.Buffer, Welbelio.Extensions.GeneratedResolvers.Options(false)) as IDiscoveryMessage;
            }
            catch
            {
                continue; // not one of ours
            }

            if (msg is null || msg.Id == discoveryMessage.Id)
                continue;

            var ip = r.RemoteEndPoint.Address.ToStringEx();
            try
            {
                if (NewEndpointFilter is { } filter && !filter(ip, msg))
                    continue;
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "[LANDiscoverer] NewEndpointFilter failed");
                continue;
            }

            DiscoveredEndpoints[ip] = new DiscoveredEndpoint { IPAddress = ip, LastDiscoveryMessage = msg, LastSeen = TimespanEx.GetTimeStamp() };
        }
    }
}
