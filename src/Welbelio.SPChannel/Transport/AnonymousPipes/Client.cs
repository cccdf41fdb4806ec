/*
 * Connects to a local named pipe, named by the handle string given at construction, and runs
 * client-side negotiation on it before opening the connection. Connect enables connecting and
 * calls doConnect, which uses a lock so that concurrent callers share one pending doConnectTask.
 * That task gets a pipe from getConnectedPipe, adds it as a link, negotiates, then calls Open.
 * Close clears IsConnectionEnabled, which stops the retry loops. _OnClose removes every link and
 * starts a new connect when the client is still enabled and persistent.
 */
using Welbelio.SPChannel;
using Welbelio.SPChannel.Transport.AnonymousPipes;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.SPChannel.Transport.AnonymousPipes
{
	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class Client : CommonStreamConnection<ConnectedClientPipeInfo>
	{
		/// <summary>
		/// Set by Connect and cleared by Close; the connect loops and the reconnect in _OnClose
		/// test it.
		/// </summary>
		public bool IsConnectionEnabled { get; private set; }

		/// <summary>
		/// Pending connection attempt shared by concurrent doConnect calls; doConnectTask resets it
		/// to null under the lock when it ends.
		/// </summary>
		Task<bool> connectionTask;
		public bool IsConnecting => connectionTask != null;

		/// <summary>
		/// Always reports loopback, since the pipe is opened on the local machine (".").
		/// </summary>
		public override Task<bool> IsLoopbackAsync( bool FullDNSCheck = false, bool allowDocker0 = false ) => TaskEx.True;

		public Client( string ConnectionHandles, Protocol Protocol, IList<ISerializer> Serializers = null )
			: base( false, Protocol, Serializers )
		{
			// The handle string is kept as RemotePort and later used as the pipe name in
			// getConnectedPipe.
			RemoteHost = "localhost";
			RemotePort = ConnectionHandles;
			IsPersistent = false;
		}

		public async Task<bool> Connect()
		{
			IsConnectionEnabled = true;
			return await doConnect().ConfigureAwait( false );
		}
		public Task Disconnect( string Reason = null ) => Close( Reason ?? "Client Disconnection Request" );

		public override Task Close( string Message )
		{
			IsConnectionEnabled = false;
			return base.Close( Message );
		}

		/// <summary>
		/// IsDisposed and IsOpen are checked again inside the lock, so a racing call either sees
		/// the opened state or joins the existing task instead of starting a second one.
		/// </summary>
		async Task<bool> doConnect()
		{
			if( IsDisposed )
				return false;
			if( IsOpen )
				return true;
			Task<bool> ct;
			lock( this )
			{
				if( IsDisposed )
					return false;
				if( IsOpen )
					return true;

				ct = connectionTask = connectionTask ?? doConnectTask();
			}

			return await ct.ConfigureAwait( false );
		}

		async Task<bool> doConnectTask()
		{
			ConnectedClientPipeInfo link = null;
			try
			{
				// Forces the rest to run after doConnect has stored this task, so the finally
				// block's reset to null cannot happen before that assignment and leave a finished
				// task in connectionTask.
				await Task.Delay( 1 ).ConfigureAwait( false );
				while( true )
				{
					try
					{
						link = null;
						if( IsDisposed || !IsConnectionEnabled )
							return false;
						ConnectedClientPipeInfo _newLink = await getConnectedPipe().ConfigureAwait( false );
						if( _newLink == null )
						{
							if( !IsPersistent )
								return false;
							await Task.Delay( 5000 ).ConfigureAwait( false );
							continue;
						}
						if( !await _AddLink( _newLink ) )
							throw new Exception( "Could not add link" );
						link = _newLink;

						// Negotiation gets one minute. On failure a non-persistent client removes
						// the link and returns false. A persistent one throws, so the catch
						// removes the link and retries after 5 seconds.
						if( !await PerformClientSideNegotiation( TimespanEx.FromMinutes( 1d ), null ).ConfigureAwait( false ) )
						{
							LastConnectionError = "Negotiation failed";
							if( !IsPersistent )
							{
								await RemoveLink( link, "Negotiation failed", false, false );
								return false;
							}
							throw new Exception( "Negotiation failed" );
						}
						await Task.Delay( 10 ).ConfigureAwait( false );
						break;
					}
					catch
					{
						// link is assigned only after _AddLink succeeds, so only added links are
						// removed here.
						if( link != null )
							await RemoveLink( link, "Connection failed", false, false );
						if( !IsPersistent )
							return false;
						await Task.Delay( 5000 ).ConfigureAwait( false );
					}
				}

				await Open();
				await Task.Delay( 100 ).ConfigureAwait( false );

				return true;
			}
			catch
			{
				await RemoveLink( link, "Connection failed", false, false );
				return false;
			}
			finally
			{
				lock( this )
					connectionTask = null;
			}
		}

		async Task<ConnectedClientPipeInfo> getConnectedPipe()
		{
			NamedPipeClientStream pipe = null;
			try
			{
				pipe = new NamedPipeClientStream( ".", RemotePort, PipeDirection.InOut, PipeOptions.Asynchronous );
				while( !IsDisposed && IsConnectionEnabled )
				{
					try
					{
						// Each attempt waits up to 10 seconds; on failure the error is recorded,
						// and a non-persistent client returns null.
						await pipe.ConnectAsync( TimespanEx.Seconds_10.MillisecondsI ).ConfigureAwait( false );
						break;
					}
					catch( Exception ex )
					{
						DebugEx.Assert( ex );
						LastConnectionError = ex.Message;
						if( !IsPersistent )
							return null;
						await Task.Delay( 5000 ).ConfigureAwait( false );
					}
				}
				// The one duplex pipe serves as both reader and writer stream.
				return new ConnectedClientPipeInfo() { pipe = pipe, NetReaderStream = pipe, NetWriterStream = pipe, IsLoopback = true };
			}
			catch( Exception ex )
			{
				LastConnectionError = ex.Message;
				try
				{
					pipe?.Dispose();
				}
				catch { }
				return null;
			}
		}


		/// <summary>
		/// Loops because ReadAsync may return fewer bytes than asked; for example, count 8 with
		/// reads of 5 then 3 moves r to 5, then 8, and returns true. Each read gets the timeout, 30
		/// seconds by default. A zero-byte read, a timeout or any exception returns false.
		/// </summary>
		static async Task<bool> _reader( Stream _stream, byte[] buffer, int offset, int count, TimespanEx? Timeout = null )
		{
			try
			{
				TimespanEx timeout = Timeout ?? TimespanEx.FromSeconds( 30 );
				int r = 0;
				while( r < count )
				{
					int bytesRead = await _stream.ReadAsync( buffer, offset + r, count - r ).AwaitEx( timeout );
					if( bytesRead <= 0 )
						return false;
					r += bytesRead;
				}
				return true;
			}
			catch
			{
				return false;
			}
		}

		protected override async ValueTask _OnClose( string Message )
		{
			await base._OnClose( Message );

			await RemoveAllLinks( Message, false, false );

			// The reconnect is started without awaiting, so closing does not wait for a new
			// connection.
			if( !IsDisposed && IsConnectionEnabled && IsPersistent )
				TaskEx.RunSafe<bool>( doConnect, true, false ).IgnoreWarning();
		}
	}

	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class ConnectedClientPipeInfo : LinkInfo
	{
		public NamedPipeClientStream pipe;

		public override bool IsConnected => pipe?.IsConnected ?? false;

		/// <summary>
		/// Finalization is suppressed first so the finalizer does not close the link again. Errors
		/// from flush, close and dispose are swallowed so pipe always ends up null.
		/// </summary>
		public override void _onClose( string message )
		{
			GC.SuppressFinalize( this );
			try
			{
				pipe?.Flush();
				pipe?.Close();
			}
			catch { }
			try
			{
				pipe?.Dispose();
			}
			catch { }
			pipe = null;
		}

		/// <summary>
		/// Releases the pipe if the link was never closed explicitly.
		/// </summary>
		~ConnectedClientPipeInfo()
		{
			_onClose( "GC" );
		}
	}

	/// <summary>
	/// Same close and finalizer logic as the client link, applied to a server-side pipe stream.
	/// </summary>
	[EditorBrowsable( EditorBrowsableState.Never )]
	public sealed class ConnectedServerPipeInfo : LinkInfo
	{
		public NamedPipeServerStream pipe;

		public override bool IsConnected => pipe?.IsConnected ?? false;

		public override void _onClose( string message )
		{
			GC.SuppressFinalize( this );
			try
			{
				pipe?.Flush();
				pipe?.Close();
			}
			catch { }
			try
			{
				pipe?.Dispose();
			}
			catch { }
			pipe = null;
		}

		~ConnectedServerPipeInfo()
		{
			_onClose( "GC" );
		}
	}
}
