/*
 * Opens sub-channels between two endpoints and provides the shared one-way message and request
 * overloads for RPC channels. The requesting side calls CreateNewChannelAsync. That sends the open
 * request, waits for a ChannelOpenResponse, then calls JoinNewChannelAsync to build and register
 * the owning end under the returned channel ID. The receiving side answers the request through
 * AcceptNewChannel or DenyNewChannel, whose return value is sent back as the response. Accepting
 * runs _AcceptNewChannel, which picks an ID, registers a non-owning channel and, if a handler is
 * given, runs it and later disposes the channel. Failures on both sides come back as null, never
 * as exceptions.
 */
using Welbelio.SPChannel.Messages.ChannelManagement;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.SPChannel.Channels
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class CommonRPCChannelBase : Channel
    {
        public CommonRPCChannelBase() { }

        /// <summary>
        /// Receives the connection, the newly registered channel and the original open request.
        /// About a second after the returned task finishes, the channel is disposed unless it is
        /// already disposed.
        /// </summary>
        public delegate Task NewChannelHandlerDelegate<TChannel>(IConnection Connection, TChannel Channel, object Request) 
            where TChannel : Channel, new();


        #region Messaging
        /// <summary>
        /// All four overloads send a one-way message: not a request and not a response, with
        /// message ID 0, so no reply is expected. When no serializer is given, null is passed on.
        /// </summary>
        public ValueTask SendMessageAsync(object Message, MessagePriority priority = MessagePriority.NormalPriority)
            => __txMessage(Message, false, false, 0, priority, default, null);

        public ValueTask SendMessageAsync(object Message, CancellationToken cancellationToken, MessagePriority priority = MessagePriority.NormalPriority)
            => __txMessage(Message, false, false, 0, priority, cancellationToken, null);

        public ValueTask SendMessageAsync(object Message, ISerializer Serializer, MessagePriority priority = MessagePriority.NormalPriority)
            => __txMessage(Message, false, false, 0, priority, default, Serializer);

        public ValueTask SendMessageAsync(object Message, CancellationToken cancellationToken, ISerializer Serializer, MessagePriority priority = MessagePriority.NormalPriority)
            => __txMessage(Message, false, false, 0, priority, cancellationToken, Serializer);
        #endregion
        #region Requests
        /// <summary>
        /// Every request overload below funnels into this method. The shorter overloads pass a null
        /// Timeout, a default token and a null Serializer when those are not specified.
        /// </summary>
        public abstract ValueTask<TResponse> SendRequestAsync<TResponse>(object Request,
            TimespanEx? Timeout, CancellationToken cancellationToken,
            ISerializer Serializer, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB = null) where TResponse : class;


        public ValueTask<TResponse> SendRequestAsync<TResponse>(object Request, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB=null) where TResponse : class
            => SendRequestAsync<TResponse>(Request, default, default, null, priority, throwRemoteExceptions, progressReportCB);
        public ValueTask<TResponse> SendRequestAsync<TResponse>(object Request, TimespanEx Timeout, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB = null) where TResponse : class
            => SendRequestAsync<TResponse>(Request, Timeout, default, null, priority, throwRemoteExceptions, progressReportCB);
        public ValueTask<TResponse> SendRequestAsync<TResponse>(object Request, TimespanEx Timeout, ISerializer Serializer, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB = null) where TResponse : class
            => SendRequestAsync<TResponse>(Request, Timeout, default, Serializer, priority, throwRemoteExceptions, progressReportCB);

        public ValueTask<TResponse> SendRequestAsync<TResponse>(object Request, CancellationToken cancellationToken, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB = null) where TResponse : class
            => SendRequestAsync<TResponse>(Request, default, cancellationToken, Serializer, priority, throwRemoteExceptions, progressReportCB);
        public ValueTask<TResponse> SendRequestAsync<TResponse>(object Request, CancellationToken cancellationToken, ISerializer Serializer, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB = null) where TResponse : class
            => SendRequestAsync<TResponse>(Request, default, cancellationToken, Serializer, priority, throwRemoteExceptions, progressReportCB);

        public ValueTask<TResponse> SendRequestAsync<TResponse>(object Request, ISerializer Serializer, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB = null) where TResponse : class
            => SendRequestAsync<TResponse>(Request, default, default, Serializer, priority, throwRemoteExceptions, progressReportCB);

        public ValueTask<TResponse> SendRequestAsync<TResponse>(object Request,
            TimespanEx? Timeout, CancellationToken cancellationToken, MessagePriority priority = MessagePriority.NormalPriority, bool throwRemoteExceptions = true,
            CommonRPCChannel.OnRequestProgressReceivedDelegate progressReportCB = null) where TResponse : class
            => SendRequestAsync<TResponse>(Request, Timeout, cancellationToken, null, priority, throwRemoteExceptions, progressReportCB);
        #endregion Requests
        #region Channel Opening
        /// <summary>
        /// Shorthand that keeps the default timeout and token but chooses the serializer for the
        /// channel being created.
        /// </summary>
        public Task<TChannel> CreateNewChannelAsync<TChannel>(object Request, ISerializer NewChannelSerializer, AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null,
            Func<TChannel> channelCreator = null)
            where TChannel : Channel, new()
            => CreateNewChannelAsync<TChannel>(Request, default, default, NewChannelSerializer, ErrorCode, ErrorMessage, channelCreator);
        /// <summary>
        /// Requesting side of opening a sub-channel: returns the joined channel, or null on any
        /// failure. When ErrorCode and ErrorMessage are supplied, they receive the reason for the
        /// failure.
        /// </summary>
        public async Task<TChannel> CreateNewChannelAsync<TChannel>(object Request, 
            TimespanEx? Timeout = default, CancellationToken cancellationToken = default,
            ISerializer NewChannelSerializer = null, 
            AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null, 
            Func<TChannel> channelCreator = null)
            where TChannel : Channel, new()
        {
            // A disposed channel or a null request returns null without sending anything and
            // without setting ErrorCode or ErrorMessage.
            if (IsDisposed || Request == null)
                return null;

            // The open request goes out at high priority and is serialized with this channel's own
            // Serializer; NewChannelSerializer applies only to the channel that results.
            ChannelOpenResponse correcp = await SendRequestAsync<ChannelOpenResponse>(Request, 
                Timeout, cancellationToken, Serializer, 
                MessagePriority.HighPriority)
                    .ConfigureAwait(false);

            // If no response arrived, ErrorMessage gets null and ErrorCode gets 0. A refusal
            // copies the peer's Reason and ReasonCode, so DenyNewChannel("busy") on the other side
            // yields code 1 here.
            if (correcp == null || !correcp.IsSuccess)
            {
                ErrorMessage?.SetValue(correcp?.Reason);
                ErrorCode?.SetValue(correcp?.ReasonCode ?? 0);
                return null;
            }

            // JoinNewChannelAsync repeats the success checks and sets its own error values if
            // creating or registering the local end fails.
            TChannel newchan = await JoinNewChannelAsync(correcp, NewChannelSerializer, ErrorCode, ErrorMessage, channelCreator)
                .ConfigureAwait(false);

            if (newchan == null)
                return null;

            // The request is stored on the new channel only after it has joined, so a failed open
            // leaves nothing behind.
            newchan.__ChannelOpenRequest = Request;

            return newchan;
        }

        /// <summary>
        /// Call this function to deny a new channel requested by other endpoint
        /// </summary>
        /// <param name="Reason">User specified reason</param>
        /// <param name="ReasonCode">Values less or equal to 0 are reserved. User must specify a code >0.</param>
        public ChannelOpenResponse DenyNewChannel(string Reason, int ReasonCode)
            => new ChannelOpenResponse()
            {
                IsSuccess = false,
                Reason = Reason,
                ReasonCode = ReasonCode
            };
        /// <summary>
        /// <see cref="DenyNewChannel(string, int)"/> with the generic user reason code 1.
        /// </summary>
        public ChannelOpenResponse DenyNewChannel(string Reason)
            => DenyNewChannel(Reason, 1);
        /// <summary>
        /// Every accept overload goes through _AcceptNewChannel with no forced ID. The
        /// ChannelOpenResponse produced is what gets sent back to the requester. A null response
        /// means the accept failed and no channel exists.
        /// </summary>
        public TChannel AcceptNewChannel<TChannel>(object Request, out ChannelOpenResponse Response, Func<TChannel> factory = null)
            where TChannel : Channel, new()
        {
            Response = _AcceptNewChannel(default, Request, null, null, out TChannel newchan, factory);
            return newchan;
        }
        public TChannel AcceptNewChannel<TChannel>(object Request, ISerializer NewChannelSerializer, out ChannelOpenResponse Response, Func<TChannel> factory = null)
            where TChannel : Channel, new()
        {
            Response = _AcceptNewChannel(default, Request, NewChannelSerializer, null, out TChannel newchan, factory);
            return newchan;
        }

        /// <summary>
        /// With a Handler, the channel's lifetime is tied to it: the channel is disposed shortly
        /// after the handler completes, so the caller should not keep using it afterwards.
        /// </summary>
        public ChannelOpenResponse AcceptNewChannel<TChannel>(object Request, NewChannelHandlerDelegate<TChannel> Handler, Func<TChannel> factory = null)
            where TChannel : Channel, new()
            => _AcceptNewChannel(default, Request, null, Handler, out _, factory);

        public ChannelOpenResponse AcceptNewChannel<TChannel>(object Request, ISerializer NewChannelSerializer, NewChannelHandlerDelegate<TChannel> Handler, Func<TChannel> factory = null)
            where TChannel : Channel, new()
            => _AcceptNewChannel(default, Request, NewChannelSerializer, Handler, out _, factory);

        public ChannelOpenResponse AcceptNewChannel<TChannel>(object Request, ISerializer NewChannelSerializer, NewChannelHandlerDelegate<TChannel> Handler, out TChannel NewChannel, Func<TChannel> factory = null)
            where TChannel : Channel, new()
            => _AcceptNewChannel(default, Request, NewChannelSerializer, Handler, out NewChannel, factory);


        /// <summary>
        /// Receiving side: chooses an ID, builds the channel, registers it with the connection and
        /// optionally starts Handler. Any failure, including an exception, yields a null response
        /// and a null NewChannel, and the partly built channel is disposed.
        /// </summary>
        internal ChannelOpenResponse _AcceptNewChannel<TChannel>(ushort? ForceChannelID, object Request, ISerializer NewChannelSerializer, NewChannelHandlerDelegate<TChannel> Handler, out TChannel NewChannel, Func<TChannel> factory = null)
            where TChannel : Channel, new()
        {
            TChannel inst = null;
            NewChannel = null;
            try
            {
                if (IsDisposed)
                    return null;

                // A forced ID skips generation. A null from GenerateChannelID means no ID could be
                // produced, and the accept fails.
                uint? channelID = ForceChannelID is null ? Connection.GenerateChannelID() : ForceChannelID.GetValueOrDefault();
                if (channelID == null)
                    return null;
                // An exception thrown by the factory is swallowed and treated the same as a null
                // instance.
                try { inst = factory != null ? factory() : new TChannel(); } catch { return null; }
                if (inst == null)
                    return null;
                inst.setParams(this.Connection, this, channelID.Value);
                inst.Serializer = NewChannelSerializer ?? Serializer;
                // The accepting end is never the owner; the requester's end, created in
                // JoinNewChannelAsync, is the one marked IsOwner.
                inst.IsOwner = false;

                // If registration fails, the instance is disposed before returning null, so no
                // channel is left holding the ID.
                if (!Connection.RegisterChannel(inst))
                {
                    DebugEx.Assert("Could not register channel to connection");
                    inst.Dispose();
                    return null;
                }

                if (Handler != null)
                {
                    // The handler runs on the thread pool and is not awaited, so the success
                    // response is returned while the handler may still be running.
                    _ = Task.Run(async () =>
                    {
                        try
                        {
                            await Handler(Connection, inst, Request);
                        }
                        catch (Exception ex)
                        {
                            DebugEx.Assert(ex, "Unhandled exception caught in channel handler");
                        }

                        // Disposal happens one second after the handler returns or throws, and is
                        // skipped if the channel was already disposed. Errors at this stage are
                        // only asserted.
                        await Task.Delay(1000);

                        try
                        {
                            if (!inst.IsDisposed)
                                await inst.DisposeAsyncSafe();
                        }
                        catch (Exception ix)
                        {
                            DebugEx.Assert(ix, "Unhandled exception while disposing");
                        }
                    });
                }

                // NewChannel is assigned only on success. The ChannelID in the response is the
                // value the requester passes through to JoinNewChannelAsync.
                NewChannel = inst;
                return new ChannelOpenResponse()
                {
                    IsSuccess = true,
                    ChannelID = channelID.Value
                };
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "CreateNewChannel failed");
                try { inst?.Dispose(); } catch { }
                return null;
            }
        }

        /// <summary>
        /// Builds the owning end of a channel that the peer accepted, using the ID carried in rsp.
        /// ErrorCode is 0 when this channel is disposed, -1 for a null response, and otherwise the
        /// peer's ReasonCode. The values 0 and -1 fall in the range DenyNewChannel reserves.
        /// </summary>
        public async Task<TChannel> JoinNewChannelAsync<TChannel>(ChannelOpenResponse rsp, ISerializer NewChannelSerializer = null, AsyncRef<int> ErrorCode = null, AsyncRef<string> ErrorMessage = null,
            Func<TChannel> channelCreator = null)
            where TChannel : Channel, new()
        {
            TChannel inst = default;

            try
            {
                if (IsDisposed)
                {
                    ErrorCode?.SetValue(0);
                    ErrorMessage?.SetValue("Channel Disposed");
                    return null;
                }
                if (rsp == null)
                {
                    ErrorCode?.SetValue(-1);
                    ErrorMessage?.SetValue("Request Timeout (null response)");
                    return null;
                }
                if (!rsp.IsSuccess)
                {
                    ErrorCode?.SetValue(rsp.ReasonCode);
                    ErrorMessage?.SetValue(rsp.Reason ?? "Response IsSuccess is false");
                    return null;
                }

                uint channelID = rsp.ChannelID;
                // An ID already present on the connection throws. The catch below turns that into
                // a null result with the message "Unhandled exception caught …".
                if (Connection.Channels.ContainsKey(channelID))
                    throw (new Exception("ChannelID already exist in connection"));

                // A missing channelCreator, or one that returns null, falls back to new
                // TChannel(). If the creator throws, null is returned without setting an error
                // message.
                try { inst = channelCreator?.Invoke() ?? new TChannel(); } catch { return null; }
                if (inst == null)
                {
                    ErrorMessage?.SetValue("Could not create TChannel instance");
                    return null;
                }
                inst.setParams(Connection, this, channelID);
                inst.Serializer = NewChannelSerializer ?? Serializer;
                inst.IsOwner = true;
                inst.ChannelOpenResponse = rsp;
                // When registration fails, the instance is disposed asynchronously and
                // ErrorMessage is set, but ErrorCode is left unset on this path.
                if (!Connection.RegisterChannel(inst))
                {
                    DebugEx.Assert("Could not register channel to connection");
                    ErrorMessage?.SetValue("Could not register channel to connection");
                    await inst.DisposeAsync().ConfigureAwait(false);
                    return null;
                }

                return inst;
            }
            catch (Exception ex)
            {
                DebugEx.Assert(ex, "RequestNewChannelAsync failed");
                ErrorMessage?.SetValue("Unhandled exception caught " + ex.Message);
                try { await inst.DisposeAsyncSafe().ConfigureAwait(false); } catch { }
                return null;
            }
        }
        #endregion
    }
}
