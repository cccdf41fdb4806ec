/*
 * Listens on a configured IPv4 port and tunnels each accepted TCP connection to a randomly chosen
 * destination, optionally terminating TLS on the client side with a certificate from the quantum
 * space's domain registry. StartAsync validates the configuration, binds the socket and starts a
 * background accept loop. That loop applies the source-IP allow list and the concurrency cap, then
 * hands each connection to its own proxy task tracked in a shared set. Each proxy pumps bytes both
 * ways until either direction ends. StopAsync cancels the shared token, closes the listener, and
 * waits for the loop and the tracked proxies.
 */
using static Welbelio.Glow.Prism.Configs;
using System.Net;
using System.Net.Sockets;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;

namespace Welbelio.Glow.Prism
{
    internal sealed class TCPReverseProxy
    {
        private readonly TCPReverseProxyConfigurations configs;
        Socket  listener;
        bool    started;
        Task? listenerHeartbeatTask;
        readonly CancellationTokenSource stopCTS= new();
        readonly HashSet<string>? allowedIPs;
        /// <summary>
        /// Running proxy tasks: their count drives the concurrency cap, and each task removes
        /// itself when it completes.
        /// </summary>
        readonly HashSetTS<Task> proxies    = new();
        
        public TCPReverseProxy(TCPReverseProxyConfigurations configs)
        {
            this.configs = configs ?? throw new ArgumentNullException(nameof(configs));
            // Destinations are trimmed and blank entries dropped, and the result is written back
            // into the caller's configuration object; StartAsync rejects it when it ends up null
            // or empty.
            configs.Destinations = configs.Destinations?.Select(e => e.TrimOrNull()).WhereNotNullOrWhitespace().ToListOrNull()!;
            // The allow set exists only when AllowedIPs has entries. Left null, it lets every
            // source address through.
            if ((configs?.AllowedIPs?.Count ?? 0) > 0)
            {
                allowedIPs = new();
                allowedIPs.AddFromSource(configs?.AllowedIPs);
            }
        }

        public async Task StartAsync()
        {
            // A disabled proxy starts nothing and leaves started false, so a later StopAsync does
            // nothing.
            if ((configs == null) || (!configs.IsEnabled))
                return;

            if (configs.Port == 0)
                throw new Exception("Invalid (zero) Port for reverse tcp proxy '" + configs.Name + "'");

            if ((configs.Destinations == null) || (configs.Destinations.Count == 0))
                throw new Exception("No destinations specified for reverse tcp proxy '" + configs.Name + "'");

            listener = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            listener.Bind(new IPEndPoint(IPAddress.Any, configs.Port));
            // Binds all IPv4 interfaces with a pending-connection backlog of 10; the accept loop
            // then runs on the thread pool with the stop token.
            listener.Listen(10);
            listenerHeartbeatTask = Task.Run(() => listenerHeartbeat(stopCTS.Token));
            started = true;
        }

        async Task listenerHeartbeat(CancellationToken cancellationToken)
        {
            try
            {
                string sIP;
                while(!cancellationToken.IsCancellationRequested)
                {
                    // A negative MaxConcurrentConnections means no cap. Otherwise the loop polls
                    // every 500 ms until a slot frees, so a cap of 0 accepts nothing until
                    // cancellation.
                    if (configs.MaxConcurrentConnections >= 0)
                    { 
                        while (!cancellationToken.IsCancellationRequested && (proxies.Count >= configs.MaxConcurrentConnections))
                            await Task.Delay(500);
                    }

                    Socket? accepted = null;
                    try
                    {
                        accepted = await listener.AcceptAsync(cancellationToken);
                        sIP = accepted.RemoteEndPoint!.GetIPAddress().ToString();
                    }
                    catch (Exception ex) when (ex is not OperationCanceledException && !cancellationToken.IsCancellationRequested)
                    {
                        // Accept errors other than cancellation are logged and retried after 150
                        // ms, so they do not end the loop.
                        try { accepted?.Dispose(); } catch { }
                        DebugEx.TraceError(ex, $"Error accepting connection in tcp reverse proxy '{configs.Name}' listener heartbeat.");
                        await Task.Delay(150);
                        continue;
                    }
                    var newSocket = accepted;

                    // The remote address text must exactly equal an entry in the allow set.
                    if ((allowedIPs != null) && !allowedIPs.Contains(sIP))
                    {
                        using (newSocket)
                        {
                            try { newSocket.Close(); } catch { }
                            ConsoleEx.WriteLine($"[ReverseTCP/{configs.Name}] Rejected source ip '{sIP}'");
                            continue;
                        }
                    }

                    // The continuation is attached after Add, so even a task that finishes at once
                    // is still removed from the set.
                    var proxyTask = Task.Run(() => proxy(newSocket, cancellationToken));
                    proxies.Add(proxyTask);
                    _= proxyTask.ContinueWith(_ => proxies.Remove(proxyTask));
                    // The pause after each hand-off limits accepts to about six or seven per
                    // second (1000 / 150 ms).
                    await Task.Delay(150);
                }
            }
            catch (OperationCanceledException) { }
            catch (Exception ex)
            {
                DebugEx.TraceError(ex, $"Error in tcp reverse proxy '{configs.Name}' listener heartbeat.");
            }
        }

        async Task proxy(Socket srcSocket, CancellationToken cancellationToken)
        {
            using (srcSocket)
            {
                try
                {
                    try
                    {
                        var src_ip = srcSocket.RemoteEndPoint!.GetIPAddress().ToString();
                        var _dst = configs.Destinations.GetRandomItem()!;
                        var dst_ip = _dst.LeftOf(":", 1, 0, true);
                        var dst_port = _dst.RightOf(":", 1, true, true)?.TrimOrNull() ?? configs.Port.ToString();
                        var port = dst_port.ParseToInt32(0);

                        X509Certificate2? cert = null;

                        // TLS is terminated only when a domain is configured and found with a
                        // certificate; otherwise bytes pass through untouched.
                        if (configs.SSLTerminationDomain != null)
                            if (Registry.QuantumSpaceDomainInfo.TryGetOrDefault(configs.SSLTerminationDomain).Item2 is DomainInfo domainInfo)
                                cert = domainInfo.Certificate;

                        using var dstSocket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                        try
                        {
                            try { 
                                await dstSocket.ConnectAsync(dst_ip, port);
                            }
                            catch
                            {
                                // Returning here still runs the finally blocks below, which close
                                // both sockets and log the tunnel as closed.
                                ConsoleEx.WriteLine($"Failed to connect reverse tcp proxy '{configs.Name}' to dst '{_dst}' (src:{src_ip})");
                                return;
                            }

                            // Disabling Nagle's algorithm on both legs forwards small writes at
                            // once instead of coalescing them.
                            try { srcSocket.NoDelay = true; } catch { /* Ignore Exception */ }
                            try { dstSocket.NoDelay = true; } catch { /* Ignore Exception */ }

                            ConsoleEx.WriteLine($"[ReverseTCP/{configs.Name}] Opened TCP tunnel for '{src_ip}<->{_dst}:{port}'");

                            await using var streamDown_ = new NetworkStream(srcSocket);
                            await using var streamUp = new NetworkStream(dstSocket);

                            var streamDown = (Stream)streamDown_;
                            SslStream? sslStream = null;
                            try
                            {
                                // Only the client leg is wrapped in an SslStream acting as server;
                                // the upstream leg stays plain TCP.
                                if (cert != null)
                                {
                                    sslStream = new SslStream(streamDown_);
                                    await sslStream.AuthenticateAsServerAsync(cert);
                                    streamDown = sslStream;
                                }

                                var t1 = Task.Run(() => streamer(streamDown, streamUp, cancellationToken, $"[ReverseTCP/{configs.Name}] TCP tunnel for '{src_ip}->{_dst}:{port}' "));
                                var t2 = Task.Run(() => streamer(streamUp, streamDown, cancellationToken, $"[ReverseTCP/{configs.Name}] TCP tunnel for '{src_ip}<-{_dst}:{port}' "));
                                // The tunnel ends as soon as either direction finishes. The other
                                // pump is not awaited and stops when its socket is closed or the
                                // token is cancelled.
                                await Task.WhenAny(t1, t2);
                            }
                            finally
                            {
                                if (sslStream != null)
                                    await sslStream.DisposeAsyncSafe();
                            }
                        }
                        finally
                        {
                            // The 500 ms pause and Close(3), which lingers up to 3 seconds to send
                            // queued data, give in-flight bytes a chance to drain before the
                            // socket is released.
                            await Task.Delay(500);
                            try { dstSocket.Close(3); } catch { }
                            ConsoleEx.WriteLine($"[ReverseTCP/{configs.Name}] TCP tunnel for '{src_ip}<->{_dst}:{port}' closed!.");
                        }
                    }
                    catch 
                    {
                        // at times we receive exceptions like "An existing connection was forcibly closed by the remote host" or "An established connection was aborted by the software in your host machine"
                        return;
                    }
                }
                finally
                {
                    await Task.Delay(500);
                    try { srcSocket.Close(3); } catch { }
                }
            }
        }

        async Task streamer(Stream from, Stream to, CancellationToken cancellationToken, string msg)
        {
            try
            {
                // An 81,920-byte buffer is reused for every read in this direction.
                byte[] buf = new byte[1024 * 80];
                while(!cancellationToken.IsCancellationRequested)
                {
                    int read = await from.ReadAsync(buf, cancellationToken);
                    // A zero-byte read means the sender closed its side, which ends this
                    // direction.
                    if (read <= 0)
                        return;
                    await to.WriteAsync(buf, 0, read, cancellationToken);
                }
            }
            catch (OperationCanceledException) { }
            catch(Exception ex)
            {
                ConsoleEx.WriteLine(msg + " failed with exception message " + ex.Message);
            }
        }

        public async Task StopAsync()
        {
            // Only a started proxy stops, and clearing started first keeps a later StopAsync from
            // repeating the teardown.
            if(!started) return;   
            started = false;
            // Cancelling first lets the accept loop and every proxy pump, which share this token,
            // stop while the listener is being closed.
            try { stopCTS.Cancel(); } catch { }
            
            // Swapping in null gives the listener socket to this call alone before it is closed.
            var _listenr = Interlocked.Exchange(ref listener, null!);
            try { _listenr.Close(); } catch { }
            try { _listenr.Dispose(); } catch { }

            if (listenerHeartbeatTask != null)
            {
                var _hbTask = Interlocked.Exchange(ref listenerHeartbeatTask, null);
                if (_hbTask != null)
                    try { await _hbTask; } catch { } // wait for the listener to close
            }

            // we dont care if all proxies are closed gracefully

            var _proxies = proxies.GetAndClear();
            // The set is emptied and awaited once, and any proxy errors are ignored.
            try { await Task.WhenAll(_proxies);  } catch { }
        }
    }
}
