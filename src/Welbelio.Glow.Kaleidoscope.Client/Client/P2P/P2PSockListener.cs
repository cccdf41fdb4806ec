/*
 * Shares listening sockets among P2P meshes. GetServer gives a mesh an existing live listener
 * whose port lies in the requested range, or starts a new one, and registers the mesh with it.
 * Each incoming connection is negotiated by reading a Hello request and passing it to the mesh
 * whose MyUID equals TargetClientId, so several meshes can share one port. Accepted connections
 * are then forwarded to the mesh of the P2PPeer held in Connection.Tag.
 */
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;

using Welbelio;
using Welbelio.Cryptography.Asymmetric;
using Welbelio.SPChannel;
using Welbelio.SPChannel.Channels;
using Welbelio.SPChannel.Transport.Sockets;


namespace Welbelio.Glow.Kaleidoscope.Client.P2P;


[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class P2PSockListener : IDisposable
{
	private readonly Server spServer;

	public int Port { get; private set; }
	public readonly byte[] PublicKey;
	internal readonly byte[] PrivateKey;

	public bool IsDisposed { get; private set; }
	public LogLevel LogLevel { get; set; } = LogLevel.Debug;



	public P2PSockListener()
	{
		//get a keypair and initialize p2p listener
		ECDSA.GenerateKeyPair(ECDSA.CurveType.NIST_P256, out PublicKey, out PrivateKey);

		SecurityModes securityMode = SecurityModes.RSA_AES;
		Welbelio.SPChannel.Protocol protocol = new Welbelio.SPChannel.Protocol(P2PProtocol.Name, P2PProtocol.Version, P2PProtocol.Types);


		// Port 0 is passed here; the real port is picked later by StartAsync within the requested
		// range and copied into Port.
		spServer = new Server(0, protocol, securityMode, null, null, Convert.ToBase64String(PrivateKey));
		spServer.SocketOptions.NoDelay = true;
		spServer.LogLevel = LogLevel.Error;
		spServer.ExchangePublicKeyFingerprintOnly = true; //dont exchange public key on every connection
		spServer.AllowUnencryptedForLocalConnections = true; //allow unencrypted connections when ip is local (to save crypto overhead)

		spServer.Negotiator = Negotiator;
		spServer.OnConnectionAccepted += SpServer_OnConnectionAccepted;
		spServer.OnNewConnectionSetup += SpServer_OnNewConnectionSetup;
	}


	public static async Task<P2PSockListener> GetServer(int portRange_Start, int portRange_End, P2PMesh mesh)
	{

		// The lock covers both the search and the start, so two concurrent calls for the same
		// range share one listener instead of starting two.
		lock (listeners)
		{
			foreach (P2PSockListener li in listeners)
			{
				if (li.IsDisposed == false && li.Port >= portRange_Start && li.Port <= portRange_End)
				{
					li.p2pMeshes.Add(mesh);
					return li;
				}
			}

			P2PSockListener li_new = new P2PSockListener();
			try
			{
				// A lock body cannot contain await, so the start is waited on with Result; a false
				// result becomes an exception so both failure paths dispose the listener and
				// return null.
				if (li_new._start(portRange_Start, portRange_End).Result == false)
					throw new Exception("could not get listener");
			}
			catch
			{
				((IDisposable)li_new).Dispose();
				return null;
			}

			li_new.p2pMeshes.Add(mesh);
			listeners.Add(li_new);
			return li_new;
		}//lock

	}

	void SpServer_OnNewConnectionSetup(IServer Server, IServerConnection Connection)
	{
		Connection.IsPersistent = false;
		Connection.MaxMessageSize = Protocol.MaxMessageSize;
	}

	void SpServer_OnConnectionAccepted(IServer Server, IServerConnection Connection, bool IsNew)
	{
		// A connection reaching acceptance without a P2PPeer in Tag is closed.
		P2PPeer peer = Connection.Tag as P2PPeer;
		if (peer is null)
		{
			Connection.Close("peer entry not found");
			return;
		}

		peer.Mesh.OnConnectionAccepted(Server, Connection, IsNew, peer);
	}



	private async Task<bool> _start(int portRange_Start, int portRange_End)
	{
		try
		{
			if (await spServer.StartAsync(portRange_Start, portRange_End) == false)
				return false;

			Port = spServer.Port;

			// With the default LogLevel of Debug this trace message is skipped; only Trace or
			// lower logs it.
			if (LogLevel <= LogLevel.Trace)
				DebugEx.TraceLog($"[Kaleidoscope.P2PMesh] server started at port {Port}");
			return true;
		}
		catch (Exception ex)
		{
			DebugEx.TraceError(ex, "Unhandled exception while starting p2pmesh server");
			return false;
		}
	}
	public void Unregister(P2PMesh mesh)
	{
		p2pMeshes.Remove(mesh);
	}




	/// <summary>
	/// Process-wide registry of listeners, held weakly and searched by GetServer.
	/// </summary>
	static WeakHashSetTS<P2PSockListener> listeners = new WeakHashSetTS<P2PSockListener>();

	private readonly WeakHashSetTS<P2PMesh> p2pMeshes = new WeakHashSetTS<P2PMesh>(true);


	async Task Negotiator(Connection Connection, SequentialChannel Channel, bool IsNewConnection)
	{
		//read initial request
		var request = await Channel.GetRequest<Messages.Hello.Request>(TimespanEx.Seconds_40);
		// A null request after the 40-second wait means the connection closed.
		if (request.Item1 is null)
			throw new NegotiationFailedException("Connection closed");


		P2PMesh mesh = null;
		foreach (P2PMesh item in p2pMeshes)
		{
			if (item.MyUID == request.Item1.TargetClientId)
			{
				mesh = item;
				break;
			}
		}

		if (mesh is null) throw new NegotiationFailedException("No registered p2p mesh found for specified id");
		await mesh.Negotiator(Connection, Channel, request.Item1);
	}

	void IDisposable.Dispose()
	{
		// Set first so GetServer stops handing this listener out; the stop itself is waited on for
		// at most 500 ms and its errors are ignored.
		IsDisposed = true;

		Task.Run(async () =>
		{
			try { await spServer.StopAsync(true); } catch {}
		}).Wait(500);

	}
}//cls
