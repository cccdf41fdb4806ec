/*
 * Opens outbound TCP connections for a channel client and runs the handshake that picks one of
 * three transport modes: plain, TLS, or an RSA/ECDSA key exchange followed by AES-GCM. Connect
 * funnels every caller into a single shared connection task. That task rebuilds the candidate
 * address list from the configured hosts, DNS and optional discovery, then tries each address in
 * turn, retrying with growing delays when the connection is persistent. For each address it
 * exchanges capability flags, wraps or keys the stream, sends the connection key, registers the
 * socket link and runs client-side negotiation. Closing clears the link state, and a persistent
 * client that is still enabled starts reconnecting on its own.
 */
using System.Runtime.CompilerServices;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Buffers;
using System.ComponentModel;
using Welbelio.SPChannel.Exceptions;
using Welbelio.Cryptography;
using Welbelio.Cryptography.Asymmetric;
using RSA = Welbelio.Cryptography.Asymmetric.RSA;

namespace Welbelio.SPChannel.Transport.Sockets;

/// <summary>
/// Client end of a socket channel; connection state, links and negotiation come from
/// CommonSocketConnection, while this class handles host selection, retries and the transport
/// handshake.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Client : CommonSocketConnection
{
  #region Auto Discovery
  public readonly IDiscoveryService? DiscoveryService;
  #endregion

  #region RemoteHosts
  /// <summary>
  /// Parsed, de-duplicated (host, port) pairs built once in the constructor; updateToTry reads it
  /// on every connection attempt.
  /// </summary>
  private readonly ListTS<(string host, int port)> _RemoteHosts;
  public readonly IReadOnlyList<(string host, int port)> RemoteHosts;
  #endregion

  #region DefaultPort
  public readonly int DefaultPort;
  #endregion

  #region IsAutoDiscoveryEnabled
  public readonly bool IsAutoDiscoveryEnabled;
  #endregion

  #region CertificateServerName
  /// <summary>
  /// If clients are going to connect via SSL you have to specify this setting.
  /// This setting has no influence in the server, the certificate provided will determine the name of the server.
  /// </summary>
  public string? CertificateServerName { get; private set; }
  #endregion

  #region CustomCertificates
  /// <summary>
  /// These will be added to the system certificate chain when SSL is in use.
  /// Use it add the certificate chain if it cannot be found automatically at runtime
  /// </summary>
  public IEnumerable<X509Certificate2>? CustomCertificates { get; private set; }
  #endregion

  #region IsConnectionEnabled
  /// <summary>
  /// Indicates whether the client is trying to connect or is already connected to the server
  /// </summary>
  public bool IsConnectionEnabled { get; private set; }
  #endregion

  #region SecurityMode
  public readonly SecurityModes SecurityMode;
  #endregion

  #region ServerPublicKey
  /// <summary>
  /// Expected server key as Base64, decoded at the fingerprint check; when set, the key the server
  /// presents must match it, otherwise the connection is rejected.
  /// </summary>
  public readonly string? ServerPublicKey;
  #endregion

  #region IsConnecting
  public bool IsConnecting
  {
    get
    {
      // Connecting means a connection task exists while the link is neither open nor negotiating.
      return !IsOpen && !IsNegotiating && connectionTask is not null;
    }
  }
  #endregion

  /// <summary>
  /// Shared by all concurrent Connect calls; it is written under lock in _doConnect and cleared
  /// when the task finishes, so a later call starts a new attempt.
  /// </summary>
  private volatile Task<bool>? connectionTask;
  #region ActiveServerPublicKey
  /// <summary>
  /// Base64 encoded RSA public key sent or received from the server
  /// </summary>
  public string? ActiveServerPublicKey;
  #endregion

  #region Unencrypted

  /// <summary>
  /// When true the client also offers the plain and RSA_AES modes, whatever SecurityMode says.
  /// </summary>
  public bool Unencrypted;
  #endregion

  #region UnencryptedForLocalConnections
  /// <summary>
  /// Same as Unencrypted, but only when the remote endpoint resolves as a loopback address.
  /// </summary>
  public bool UnencryptedForLocalConnections;
  #endregion

  #region ConnectionRetryFilter
  /// <summary>
  /// Called with this client and the current retry count before each pass over the candidates;
  /// while it returns false the pass waits 5 seconds and asks again, and it stops if the client is
  /// disposed or disabled.
  /// </summary>
  public Func<Client, int, Task<bool>>? ConnectionRetryFilter;
  #endregion

  /// <summary>
  /// Splits a comma-separated host string, dropping empty pieces, and forwards it to the main
  /// constructor; a null string reaches that constructor as null and throws.
  /// </summary>
  public Client(string? RemoteHosts, int DefaultPort, Protocol Protocol, SecurityModes SecurityMode,
    string? CertificateServerName = null,
    IEnumerable<X509Certificate2>? CustomCertificates = null,
    IList<ISerializer>? Serializers = null,
    string? ServerPublicKey = null,
    IDiscoveryService? DiscoveryService = null)
    : this(RemoteHosts?.Split(",", StringSplitOptions.RemoveEmptyEntries),
        DefaultPort,
        Protocol,
        SecurityMode,
        CertificateServerName, CustomCertificates, Serializers, ServerPublicKey, DiscoveryService) { }

  public SocketOptions SocketOptions = SocketOptions.Defaults;

  /// <summary>
  /// Candidate addresses, cleared and rebuilt by updateToTry before each pass of the retry loop.
  /// </summary>
  private readonly ListTS<ToTryEntry> toTry = new();

  public Client(IEnumerable<string> RemoteHosts, int DefaultPort, Protocol Protocol, SecurityModes SecurityMode,
  string? CertificateServerName = null,
  IEnumerable<X509Certificate2>? CustomCertificates = null,
  IList<ISerializer>? Serializers = null,
  string? ServerPublicKey = null,
  IDiscoveryService? DiscoveryService = null
  ) : base(false, Protocol, Serializers)
  {

    // Each entry goes through GetHostAndPort with DefaultPort; entries it maps to null are dropped
    // and duplicates removed. A null host list throws ArgumentNullException.
    this._RemoteHosts = RemoteHosts?.WhereNotNullOrWhitespace()?.SelectNotNull(s => Tools.Network.GetHostAndPort(s, DefaultPort))?.Select(t => t!.Value)?.GetUnique()?.ToListTS()!
        ?? throw new ArgumentNullException(nameof(RemoteHosts));

    // A list that is empty after filtering is rejected, so the retry loop always has at least one
    // configured entry.
    if (this._RemoteHosts is null || this._RemoteHosts.Count == 0)
      throw new ArgumentException(nameof(RemoteHosts));

    // No endpoint is chosen until a candidate connects.
    this.RemoteHost = null;
    this.RemotePort = null;
    this.DefaultPort = DefaultPort;
    this.SecurityMode = SecurityMode;
    this.CertificateServerName = CertificateServerName;
    this.CustomCertificates = CustomCertificates;
    this.ServerPublicKey = ServerPublicKey?.TrimOrNull();
    this.DiscoveryService = DiscoveryService;

    this.RemoteHosts = _RemoteHosts.AsReadOnly();

    // SSL needs a name to validate the server certificate against, so a missing name fails at
    // construction rather than at the first handshake.
    if (SecurityMode.HasFlag(SecurityModes.SSL))
    {
      if (string.IsNullOrEmpty(CertificateServerName))
        throw new InvalidOperationException("Cannot use SecurityModes.SSL without a CertificateServerName");
    }

    this.IsAutoDiscoveryEnabled = _RemoteHosts.Any(t => t.host.ToLowerInvariant() == "auto");
  }

  /// <summary>
  /// Limit for each handshake read and for the TLS authentication and negotiation steps.
  /// </summary>
  private static readonly TimespanEx connectionStepTimeout = TimespanEx.FromSeconds(80);

  public Task<bool> Connect()
  {
    return Connect(CancellationToken.None);
  }

  /// <summary>
  /// Turns the enabled flag on before connecting; the retry loop and automatic reconnects stop once
  /// this flag goes false.
  /// </summary>
  public Task<bool> Connect(CancellationToken cancellationToken)
  {
    IsConnectionEnabled = true;
    return this._doConnect(cancellationToken);
  }

  public Task Disconnect(string? Reason = null)
  {
    return Close(Reason ?? "Client Disconnection Request");
  }

  /// <summary>
  /// Clears the enabled flag before base.Close so that _OnClose does not start a reconnect after an
  /// explicit close or Disconnect.
  /// </summary>
  public override Task Close(string Message)
  {
    IsConnectionEnabled = false;
    return base.Close(Message);
  }

  /// <summary>
  /// Parameterless form used as the reconnect delegate in _OnClose.
  /// </summary>
  private Task<bool> doConnect()
  {
    return this._doConnect(CancellationToken.None);
  }

  private async Task<bool> _doConnect(CancellationToken cancellationToken)
  {
    if (IsDisposed)
      return false;

    // Fast path before taking the lock; both checks are repeated inside it because another caller
    // may open or dispose the client in between.
    if (IsOpen)
      return true;

    Task<bool> task;
    lock (this)
    {
      if (IsDisposed)
        return false;

      if (IsOpen)
        return true;

      // Concurrent callers join the running task instead of opening a second connection.
      task = this.connectionTask = this.connectionTask ?? doConnectTask(cancellationToken);
    }

    return await task.ConfigureAwait(false);
  }

  private async Task<bool> doConnectTask(CancellationToken cancellationToken)
  {
    try
    {
      // Yields so the task is returned to _doConnect and stored under the lock before any
      // connection work runs on the caller's thread.
      await Task.Yield();

      var isSuccess = false;
      var retryCount = 0;
      while (true)
      {
        try
        {
          // Checked at the top of every pass so Close or Dispose ends the loop with false.
          if (IsDisposed || !IsConnectionEnabled)
            return false;

          // Rebuilt each pass so DNS changes and new discovery results are picked up between
          // retries.
          await updateToTry();

          var crf = ConnectionRetryFilter;
          if (crf is not null)
          {
            while (!await crf(this, retryCount))
            {
              if (IsDisposed || !IsConnectionEnabled)
                return false;

              await Task.Delay(5000).ConfigureAwait(false);
            };
          }

          // Persistent clients get 5 plus 5×retry seconds clamped to 5..20: retry 0 gives 10 s,
          // retry 2 gives 15 s, retry 4 or more gives 25 s. One-shot clients get 60 s.
          var socketConnectTimeout = IsPersistent
              ? TimespanEx.FromSeconds(5 + (5 * retryCount).Clamp(5, 20))
              : TimespanEx.FromSeconds(60);

          foreach (var toTryEntry in toTry)
          {
            try
            {
              cancellationToken.ThrowIfCancellationRequested();

              if (string.IsNullOrWhiteSpace(toTryEntry.Host))
                continue;

              // The first candidate that completes the whole handshake wins and the rest of the
              // pass is skipped.
              if (await this.getConnectedSocket(toTryEntry.Host, toTryEntry.Port, socketConnectTimeout, cancellationToken).ConfigureAwait(false))
              {
                isSuccess = true;
                RemoteHost = toTryEntry.Host;
                RemotePort = toTryEntry.Port.ToString();
                break;
              }

              cancellationToken.ThrowIfCancellationRequested();
              // Short pause between candidates in the same pass.
              await Task.Delay(250);
            }
            catch (NegotiationFailedException ex) when (ex.DisableReconnect)
            {
              isSuccess = false;
              return false;
            }
          }

          if (isSuccess)
            break;

          // A non-persistent client makes only one pass over the candidates.
          if (!IsPersistent)
            return false;

          cancellationToken.ThrowIfCancellationRequested();
          // Back-off of 5 plus retry×5 seconds clamped to 5..55: retry 0 waits 10 s, retry 3 waits
          // 20 s, retry 11 or more waits 60 s.
          await Task.Delay((5 + (retryCount * 5).Clamp(5, 55)) * 1000).ConfigureAwait(false);
          retryCount++;

          // Extra random whole-second delay from GetRandomNumber(0, 5), so clients do not retry in
          // lockstep.
          await Task.Delay(MathTools.GetRandomNumber(0, 5) * 1000).ConfigureAwait(false);
          cancellationToken.ThrowIfCancellationRequested();
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
          DebugEx.Assert(ex);
          await Task.Delay(5000).ConfigureAwait(false);
        }
      }

      // Reached only after a successful break; Open runs once the link is registered and
      // negotiated.
      await Open();

      this.connectionTask = null;

      await Task.Delay(100).ConfigureAwait(false);
      return true;
    }
    catch (Exception ex) when (ex is not OperationCanceledException)
    {
      return false;
    }
    finally
    {
      // Always cleared, so a failure or cancellation leaves no stale task that later Connect calls
      // would join.
      this.connectionTask = null;
    }
  }

  /// <summary>
  /// Returns true once a socket is connected, keyed, registered as a link and negotiated. Other
  /// failures return false after releasing what was created, except a negotiation failure marked
  /// DisableReconnect, which is rethrown.
  /// </summary>
  private async Task<bool> getConnectedSocket(string remoteHost, int remotePort, TimespanEx connectionTimeout, CancellationToken cancellationToken)
  {
    Socket? _sock = null;
    Stream? _netstream = null;
    Stream? _ReaderStream = null;
    Stream? _WriterStream = null;
    SocketLinkInfo? link = null;

    try
    {
      _sock = new Socket(SocketType.Stream, ProtocolType.Tcp);

      // A zero TxTimeout falls back to a 60-second send timeout.
      _sock.SendTimeout = (this.SocketOptions.TxTimeout.IsZero ? TimespanEx.FromSeconds(60) : this.SocketOptions.TxTimeout).MillisecondsI;

      // Small handshake packets go out without coalescing delay; the configured NoDelay is applied
      // after the handshake.
      _sock.NoDelay = true;//communication sanity;

      // Applied only on Windows and clamped to 4096..524288 bytes, so a requested 1,000,000
      // becomes 524288.
      if (this.SocketOptions.BufferSize.HasValue && EnvironmentEx.IsRunningOnWindows)
        _sock.ReceiveBufferSize = _sock.SendBufferSize = this.SocketOptions.BufferSize.Value.Clamp(4096, 1024 * 512);

      Exception? ex = null;
      try
      {
        if (LogLevel < 0)
          DebugEx.TraceLog($"[SPChannel.Sockets.Client] Attempting connection to {remoteHost}:{remotePort}");

        using (var tcs = CancellationTokenSource.CreateLinkedTokenSource(cancellationToken))
        {
          // The linked source carries both the caller's token and the per-attempt connect timeout.
          tcs.CancelAfter(connectionTimeout.MillisecondsI);
          await _sock.ConnectAsync(remoteHost, remotePort, tcs.Token);

          if (!_sock.Connected)
            throw new Exception($"Could not connect to {remoteHost}:{remotePort}");

          cancellationToken.ThrowIfCancellationRequested();
        }
      }
      catch (Exception err) { ex = err; }

      if (ex is not null)
      {
        // Any cancellation, whether timeout or caller, is recorded as "Connection timeout".
        LastConnectionError = ex is OperationCanceledException ? "Connection timeout" : ex.Message;
        await _sock.CloseAndDisposeAsync();
        _sock = null;
        return false;
      }

      // The stream takes ownership of the socket, so disposing it also closes the socket.
      _netstream = new NetworkStream(_sock, true);

      //do the negotiation, first exchange the connection flags with the server
      var isLoopback = await Tools.Network.IsLoopbackAsync(_sock.RemoteEndPoint.GetIPAddress().ToStringEx(), false, false);
      var clientFlags = ClientFlags.None;

      // These modes are offered only when the client is unencrypted globally, or for loopback when
      // local connections may be unencrypted.
      if (Unencrypted || (UnencryptedForLocalConnections & isLoopback))
        clientFlags |= ClientFlags.Encryption_None | ClientFlags.Encryption_RSA_AES;

      if (SecurityMode.HasFlag(SecurityModes.None))
        clientFlags |= ClientFlags.Encryption_None;

      if (SecurityMode.HasFlag(SecurityModes.SSL) && !string.IsNullOrWhiteSpace(CertificateServerName))
        clientFlags |= ClientFlags.Encryption_SSL;

      if (SecurityMode.HasFlag(SecurityModes.RSA_AES))
        clientFlags |= ClientFlags.Encryption_RSA_AES;

      // Flags go at offset 0 and again at the padding offset, followed by 12 bytes of zero-valued
      // fields: 4+2+2+4+4 = 16 bytes after the padding.
      var buffSize = Server.InitPacketPaddingSize + 16;
      var blob = ArrayPool<byte>.Shared.Rent(buffSize);

      ServerFlags serverFlags;
      try
      {
        blob.WriteUInt32(0, (UInt32)clientFlags);

        var pos = Server.InitPacketPaddingSize;
        blob.WriteUInt32(ref pos, (UInt32)clientFlags);

        blob.WriteUInt16(ref pos, 0); // Text length
        blob.WriteUInt16(ref pos, 0); // Serilizers count

        blob.WriteUInt32(ref pos, 0);// Pivot
        blob.WriteUInt32(ref pos, 0);// Memory pool length

        // Brief delay before sending the client flags.
        await Task.Delay(35);//lowish latency communications
        await _netstream.WriteAsync(blob, 0, buffSize);
        await _netstream.FlushAsync();

        //wipe out buffer prior to use
        Array.Clear(blob, 0, blob.Length);

        // The server reply has the same size and layout as the packet just sent.
        if (!await _reader(_sock, _netstream, blob, 0, buffSize, connectionStepTimeout).ConfigureAwait(false))
          throw new TransportSocketException("Could not read server flags");

        pos = Server.InitPacketPaddingSize;
        // Server flags are the OR of the values at offset 0 and at the padding offset, so a bit
        // set in either copy counts.
        serverFlags = (ServerFlags)(blob.ReadUInt32(ref pos) | blob.ReadUInt32(0));
      }
      finally
      {
        ArrayPool<byte>.Shared.Return(blob);
        blob = null;
      }

      cancellationToken.ThrowIfCancellationRequested();

      //determine the security mode to use
      SecurityModes? securityMode = null;
      // Preference order is None, then SSL, then RSA_AES. For example, a client offering None and
      // RSA_AES against a server offering only RSA_AES ends up on RSA_AES.
      if (clientFlags.HasFlag(ClientFlags.Encryption_None) && serverFlags.HasFlag(ServerFlags.Encryption_None))
        securityMode = SecurityModes.None;
      else if (clientFlags.HasFlag(ClientFlags.Encryption_SSL) && serverFlags.HasFlag(ServerFlags.Encryption_SSL))
        securityMode = SecurityModes.SSL;
      else if (clientFlags.HasFlag(ClientFlags.Encryption_RSA_AES) && serverFlags.HasFlag(ServerFlags.Encryption_RSA_AES))
        securityMode = SecurityModes.RSA_AES;
      else
        throw new Exception("No valid security mode could be selected for connection.");

      // In fingerprint-only mode the server sends a hash of its key instead of the key itself, so
      // the client must already hold the full key, unless it would also accept an unencrypted
      // connection.
      if ((securityMode == SecurityModes.RSA_AES) &&
        serverFlags.HasFlag(ServerFlags.ExchangePubliKeyFingerprintOnly) &&
        ServerPublicKey is null &&
        !Unencrypted &&
        !(UnencryptedForLocalConnections & isLoopback)
        )
      {
        throw new Exception("Server provides only the public key's fingerprint, but the client does not have the public key");
      }

      // Plain mode keeps the raw network stream for both directions; the SSL and RSA_AES branches
      // replace or confirm these.
      _ReaderStream = _netstream;
      _WriterStream = _netstream;
      this.SslProtocol = null;

      byte[]? txEncKey = null;
      byte[]? rxDecKey = null;
      switch (securityMode)
      {
        case null:
          {
            throw new Exception("Could not negotiate security mode");
          }

        case SecurityModes.None:
          {
            break;
          }

        case SecurityModes.SSL:
          {
            //wrap stream in ssl
            var sslstream = new SslStream(_netstream, false);

            // Collected certificates plus CustomCertificates act as trust anchors if the system
            // chain fails.
            var cert_col = Tools.Certificates.CollectCertificates();

            if (this.CustomCertificates is not null)
            {
              foreach (var c in CustomCertificates)
                cert_col.Add(c);
            }

            // The server certificate is checked against CertificateServerName, and the handshake
            // is bounded by the 80-second step timeout. A chain that the system cannot build is
            // built again with the collected certificates.
            var sslOptions = new SslClientAuthenticationOptions
            {
              TargetHost = CertificateServerName!,
              RemoteCertificateValidationCallback = (sender, certificate, chain, errors) =>
              {
                // A certificate that validates normally is accepted as is.
                if (errors == SslPolicyErrors.None)
                  return true;
                // Name mismatches, a missing certificate or any mix of errors beyond chain errors
                // are rejected outright.
                if (errors != SslPolicyErrors.RemoteCertificateChainErrors || certificate is null)
                  return false;

                using var customChain = new X509Chain();
                // The rebuilt chain trusts only the collected certificates and does not check
                // revocation.
                customChain.ChainPolicy.RevocationMode = X509RevocationMode.NoCheck;
                customChain.ChainPolicy.TrustMode = X509ChainTrustMode.CustomRootTrust;
                foreach (X509Certificate2 cc in cert_col)
                {
                  customChain.ChainPolicy.CustomTrustStore.Add(cc);
                  customChain.ChainPolicy.ExtraStore.Add(cc);
                }
                return customChain.Build(new X509Certificate2(certificate));
              }
            };

            // A handshake that does not finish within the 80-second step limit is treated as
            // failed.
            if (!await sslstream.AuthenticateAsClientAsync(sslOptions).AwaitEx(connectionStepTimeout))
              throw new Exception("SSL Authentication failed");
            if (!sslstream.IsAuthenticated)
              throw new Exception("Not authenticated");
            if (!sslstream.IsEncrypted)
              throw new Exception("Not encryption");

            // The negotiated TLS protocol is recorded for display.
            this.SslProtocol = sslstream.SslProtocol.ToStringInvariant();

            _netstream = sslstream;
            _ReaderStream = _WriterStream = sslstream;
            break;
          }

        case SecurityModes.RSA_AES:
          {
            //read the server's RSA key
            blob = new byte[4];
            if (!await _reader(_sock, _netstream, blob, 0, blob.Length, connectionStepTimeout, cancellationToken).ConfigureAwait(false))
              throw new TransportSocketException("Could not read server public key size");

            // The 4-byte length prefix precedes the key; lengths over 10000 are rejected before
            // allocating.
            var rsaKeyLength = blob.ReadInt32(0);
            if (rsaKeyLength > 10000)
              throw new TransportSocketException("invalid server public key size");

            var rsaKey = new byte[rsaKeyLength];

            if (!await _reader(_sock, _netstream, rsaKey, 0, rsaKey.Length, connectionStepTimeout, cancellationToken).ConfigureAwait(false))
              throw new TransportSocketException("Could not read server public key size");

            // Without the fingerprint flag the received bytes are the key itself and become the
            // active key.
            if (!serverFlags.HasFlag(ServerFlags.ExchangePubliKeyFingerprintOnly))
            {
              this.ActiveServerPublicKey = Convert.ToBase64String(rsaKey);
            }
            else
            {
              if (this.ServerPublicKey is null)
                throw new TransportSocketException("Null ServerPublicKey detected when trying to connect to server using ExchangePubliKeyFingerprintOnly flag");
              else
              {
                // The pinned Base64 key is decoded and hashed with SHA-256; the hash must equal
                // the received bytes, and then the full pinned key replaces them for the exchange.
                var fp = Convert.FromBase64String(ServerPublicKey)!;
                var fpsha = this.ServerPublicKey is null ? null : Hashing.ComputeSha256_Binary(fp);
                if (fpsha is null || !fpsha.AreEqualBuffers(rsaKey))
                  throw new TransportSecurityException("Expected public key fingerprint mismatch");

                this.ActiveServerPublicKey = this.ServerPublicKey;
                rsaKey = fp;
              }
            }

            // Pinning check: a configured key must equal the key the server presented.
            if (this.ServerPublicKey is not null && this.ServerPublicKey != this.ActiveServerPublicKey)
              throw new TransportSecurityException("Server's public key is does not match expected key!");

            //generate line encryption key and send it to server
            rxDecKey = Cryptography.Tools.GenerateRandomBuffer(AesKeySize);
            // The algorithm is read from the key bytes; the error message includes its first byte.
            var serverKeyAlgo = Cryptography.Tools.GetAsymmetricAlgorithm(rsaKey);

            byte[] encryptedRxKey;
            if (serverKeyAlgo == Algorithm.RSA)
            {
              // The client-generated receive key travels to the server encrypted under the
              // server's public key.
              encryptedRxKey = RSA.RSAEncrypt(rsaKey, rxDecKey);
            }
            else if (serverKeyAlgo == Algorithm.ECDSA)
            {
              encryptedRxKey = ECDSA.Encrypt(rsaKey, rxDecKey);
            }
            else
            {
              throw new TransportSocketException($"Unknown encryption algorithm used. ({rsaKey[0]})");
            }

            await _netstream.WriteAsync(encryptedRxKey);
            await _netstream.FlushAsync();

            //read the encrypted tx key from server
            var aes = new AesGcm(rxDecKey, AesGCMTagSize);

            var nonce = new byte[AesGCMNonceSize];
            // Nonce with 1 at both ends; the connection key sent later uses 2, so the two AES-GCM
            // messages never share a nonce.
            nonce[0] = nonce[^1] = 1;

            // The server reply is the tag followed by the encrypted transmit key.
            var buff = new byte[AesKeySize + AesGCMTagSize];
            if (!await _reader(_sock, _netstream, buff, 0, buff.Length, connectionStepTimeout).ConfigureAwait(false))
              throw new TransportSocketException("Could not read server tx-key");

            txEncKey = new byte[AesKeySize];
            // Decrypt throws if the tag does not match, which the outer catch turns into a failed
            // attempt.
            aes.Decrypt(nonce.AsSpan(), buff.AsSpan(AesGCMTagSize, AesKeySize), buff.AsSpan(0, AesGCMTagSize), txEncKey.AsSpan());

            //read tx key signature from server
            var signlen = ((int)await _netstream.ReadUInt16Async()).Clamp(0, 2048);
            var buff_signature = new byte[signlen];

            if (!await _reader(_sock, _netstream, buff_signature, 0, buff_signature.Length, connectionStepTimeout).ConfigureAwait(false))
              throw new TransportSocketException("Could not read server tx-key signature");

            if (serverKeyAlgo == Algorithm.RSA)
            {
              // The server signs the receive key followed by the transmit key, proving it holds
              // the private key that matches rsaKey.
              if (!RSA.VerifyData(rsaKey, [.. rxDecKey, .. txEncKey], buff_signature))
                throw new TransportSocketException("Server tx-key signature is invalid");
            }
            else if (serverKeyAlgo == Algorithm.ECDSA)
            {
              if (!ECDSA.VerifyData(rsaKey, [.. rxDecKey, .. txEncKey], buff_signature))
                throw new TransportSocketException("Server tx-key signature is invalid");
            }
            else
            {
              throw new TransportSocketException($"Unknown encryption algorithm used. ({rsaKey[0]})");
            }

            _ReaderStream = _WriterStream = _netstream;

            // Describes the mode and key sizes; 32-byte keys give, for example,
            // "RSA+AES(256:256)".
            this.SslProtocol = $"{serverKeyAlgo}+AES({(rxDecKey!.Length * 8)}:{(txEncKey!.Length * 8)})";
            break;
          }

        default:
          {
            DebugEx.Assert("Should not be here!");
            throw new Exception("Authentication method not allowed (Requested flags " + (UInt32)clientFlags + "/" + (UInt32)(serverFlags) + ")");
          }
      }

      // Key exchange is complete; the connection key is sent next, plain or encrypted depending on
      // the mode.
      cancellationToken.ThrowIfCancellationRequested();

      if (txEncKey is null)
      {
        // Without an AES transmit key (None or SSL) the connection key goes out as is; with SSL
        // the writer stream is the TLS stream.
        await _WriterStream.WriteAsync(ConnectionKey, 0, ConnectionKey.Length).ConfigureAwait(false);
      }
      else
      {
        var aes = new AesGcm(txEncKey, AesGCMTagSize);
        var nonce = new byte[AesGCMNonceSize];
        nonce[0] = nonce[^1] = 2;

        // Layout matches the server's reply: tag first, then the encrypted connection key.
        var buff = new byte[AesGCMTagSize + ConnectionKey.Length];
        aes.Encrypt(nonce.AsSpan(), ConnectionKey.AsSpan(), buff.AsSpan(AesGCMTagSize, ConnectionKey.Length), buff.AsSpan(0, AesGCMTagSize));
        await _netstream.WriteAsync(buff);
      }

      await _netstream.FlushAsync();

      cancellationToken.ThrowIfCancellationRequested();

      //Allow client generated data flow
      _sock.NoDelay = this.SocketOptions.NoDelay;

      // Once the link is registered, failure cleanup goes through RemoveLink instead of disposing
      // streams directly.
      link = await this.AddSocketLink(remoteHost, remotePort, _sock!, _ReaderStream, _WriterStream, rxDecKey, txEncKey);

      RemoteHost = remoteHost;
      RemotePort = remotePort.ToString();

      var errormsg = new AsyncRef<string>();
      // Negotiation runs over the new link; on failure the returned message is included in the
      // exception.
      if (!await this.PerformClientSideNegotiation(connectionStepTimeout, errormsg))
        throw new NegotiationFailedException("Negotiation failed (" + errormsg.Value + ")");

      await Task.Delay(10).ConfigureAwait(false);

      return true;
    }
    catch (Exception ex)
    {
      // Cleanup for every failure after the socket connected; each stream disposal is limited to
      // 10 seconds.
      LastConnectionError = ex.Message;

      if (link is not null)
        await this.RemoveLink(link, "Connection failed", false, false);
      else
      {
        await _ReaderStream.DisposeAsyncSafe().TimeoutAfter(TimespanEx.Seconds_10);

        try
        {
          await _WriterStream.DisposeAsyncSafe().TimeoutAfter(TimespanEx.Seconds_10);
        }
        catch { }

        try
        {
          await _netstream.DisposeAsyncSafe().TimeoutAfter(TimespanEx.Seconds_10);
        }
        catch { }

        await _sock.CloseAndDisposeAsync();
      }

      // Only this case escapes, so doConnectTask stops retrying entirely.
      if (ex is NegotiationFailedException && ((NegotiationFailedException)ex).DisableReconnect)
        throw;

      return false;
    }
  }

  private async Task updateToTry()
  {
    toTry.Clear();

    if (IsAutoDiscoveryEnabled)
      toTry.Add(new ToTryEntry("127.0.0.1", DefaultPort));

    foreach (var t in _RemoteHosts)
    {
      var host = t.host;
      var port = t.port;

      if (string.IsNullOrWhiteSpace(host))
        continue;

      // The "auto" marker is a flag, not a host to resolve.
      if (string.Equals(host, "auto", StringComparison.OrdinalIgnoreCase))
        continue;

      try
      {
        if (string.Equals(host, "localhost", StringComparison.OrdinalIgnoreCase) || string.Equals(host, "127.0.0.1", StringComparison.OrdinalIgnoreCase))
        {
          toTry.Add(new ToTryEntry("127.0.0.1", port));
        }
        else
        {
          var ipAddresses = await Dns.GetHostAddressesAsync(host);

          if (ipAddresses is not null)
            foreach (var ip in ipAddresses)
              toTry.Add(new ToTryEntry(ip.ToStringEx(), port));
        }
      }
      catch (Exception ex)
      {
        // Resolution failures are traced as warnings, except for this one host name.
        if (host != "welbelio.glow.dockerbridge.localhost")
          DebugEx.TraceWarning($"[SPChannel.Sockets.Client] [rep:{this.RemoteEndpoint}, lep:{this.LocalPort}] Exception while resolving '{host}' ({ex.Message})");
      }
    }

    // Discovery runs only when a server key is pinned.
    if (IsAutoDiscoveryEnabled && DiscoveryService is not null && ServerPublicKey is not null)
    {
      try
      {
        var discoveryResponse = await DiscoveryService.Query().ConfigureAwait(false);
        if (discoveryResponse is not null)
        {
          foreach (var ip in discoveryResponse!)
            toTry.Add(new ToTryEntry(ip.ip, ip.port));
        }
      }
      catch (Exception ex)
      {
        DebugEx.TraceWarning(ex, $"[SPChannel.Sockets.Client] [rep:{this.RemoteEndpoint}, lep:{this.LocalPort}] Discovery query failed");
      }
    }

    // Loopback entries and entries that answer a 3-second ping go back into toTry; failed or
    // unparsable ones are appended after them, so reachable addresses are tried first.
    if (toTry.Count > 1)
    {
      //ping addresses to sort available & close addresses first
      var failedPings = new ListTS<ToTryEntry>();
      using (var rentedToTry = toTry.RentAndClear(out var _toTry))
        await _toTry.AsyncConsumption(async (_e) =>
        {
          var ip = _e.Host;

          //localhost ip addresses
          if (string.Equals(ip, "localhost", StringComparison.OrdinalIgnoreCase) || string.Equals(ip, "127.0.0.1", StringComparison.OrdinalIgnoreCase))
          {
            toTry.Add(_e);
          }
          else
          {
            try
            {
              using (var ping = new System.Net.NetworkInformation.Ping())
              {
                var pingReply = await ping.SendPingAsync(IPAddress.Parse(ip), 3000);
                if (pingReply.Status == System.Net.NetworkInformation.IPStatus.Success)
                  toTry.Add(_e);
                else failedPings.Add(_e);
              }
            }
            catch
            {
              failedPings.Add(_e);
            }
          }
        });

      toTry.AddFromSource(failedPings);
    }

    // An empty list only logs a warning; the pass then tries nothing and falls into the retry
    // delay.
    if (toTry.Count == 0)
    {
      DebugEx.TraceWarning("[SPchannel.Client] No ip addresses found for host '" + string.Join(",", _RemoteHosts.Select(h => $"{h.host}:{h.port}")) + "'");
      return;
    }
  }

  /// <summary>
  /// Reads exactly count bytes, looping over partial reads. A read that yields no bytes, a
  /// disconnected socket or any exception returns false; a null Timeout means five minutes.
  /// </summary>
  private static async Task<bool> _reader(Socket socket, Stream _stream, byte[] buffer, int offset, int count, TimespanEx? Timeout = null, CancellationToken cancellationToken = default)
  {
    try
    {
      var timeout = Timeout ?? TimespanEx.FromMinutes(5);

      int remaining = count;
      while (remaining > 0)
      {
        var _bytes = await _stream.ReadAsync(buffer, offset + (count - remaining), remaining, cancellationToken).AwaitEx(timeout, default);

        if (_bytes <= 0 || !socket.Connected)
          return false;

        remaining -= _bytes;
      }

      return true;
    }
    catch
    {
      return false;
    }
  }

  /// <summary>
  /// Resets the endpoint and retry filter and removes all links. A persistent client that is still
  /// enabled then starts reconnecting on a separate task.
  /// </summary>
  protected override async ValueTask _OnClose(string Message)
  {
    await base._OnClose(Message);

    RemoteHost = null;
    RemotePort = null;
    ConnectionRetryFilter = null;

    await RemoveAllLinks(Message);


    if (!IsDisposed && IsConnectionEnabled && IsPersistent)
      TaskEx.RunSafe<bool>(doConnect).IgnoreWarning();
  }

  protected override async ValueTask _OnDisposed()
  {
    await base._OnDisposed();
    // Drops the retry callback so a disposed client no longer holds the delegate.
    ConnectionRetryFilter = null;
  }

  /// <summary>
  /// One address and port to try; Host holds either a textual IP address or 127.0.0.1.
  /// </summary>
  [EditorBrowsable(EditorBrowsableState.Never)]
  private struct ToTryEntry
  {
    public string Host;
    public int Port;

    public ToTryEntry(string Host, int Port)
    {
      this.Host = Host;
      this.Port = Port;
    }
  }
}
