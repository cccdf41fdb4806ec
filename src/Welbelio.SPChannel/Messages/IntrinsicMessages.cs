// Intrinsic SPChannel messages: the control traffic that both peers of a connection exchange
// (hello/negotiation, channel management, ping, request cancellation and monitoring, acks).
// They travel with the MsgPack serializer; both ends run this same library, so the [Key]
// numbers below only have to agree with themselves.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;

namespace Welbelio.SPChannel.Messages
{
    /// <summary>Latency probe; the answer is a Pong with the same nonce. Carries the sender's host load (1-100).</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Ping
    {
        [Key(0)] public long Nonce;
        [Key(1)] public byte HostLoad;
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Pong
    {
        [Key(0)] public long Nonce;
    }

    /// <summary>Reply to a request whose handler threw: the exception's type name, message and stack trace.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class RemoteExceptionMessage
    {
        [Key(0)] public string ExceptionType;
        [Key(1)] public string Message;
        [Key(2)] public string StackTrace;
    }

    /// <summary>Replacement of the connection's line keys.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class UpdateKeySet
    {
        [MessagePackObject]
        public sealed class Request
        {
            [Key(0)] public byte[] Key;
        }

        [MessagePackObject]
        public sealed class Response
        {
            [Key(0)] public bool IsSuccess;
        }
    }
}

namespace Welbelio.SPChannel.Messages.ConnectionManagement
{
    /// <summary>First message of a client: its protocol (type names in its order) and serializers.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class HelloRequest
    {
        [Key(0)] public string ClientVersion;
        [Key(1)] public string ProtocolName;
        [Key(2)] public int ProtocolVersion;
        [Key(3)] public string[] Protocol;
        [Key(4)] public string[] Serializers;
        [Key(5)] public bool IsPersistentConnection;
    }

    /// <summary>The server's protocol and serializer order, which the client adopts.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class HelloResponse
    {
        [Key(0)] public string ServerVersion;
        [Key(1)] public string[] Protocol;
        [Key(2)] public string[] Serializers;
        [Key(3)] public bool IsExistingConnection;
        [Key(4)] public uint[] Channels;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class NegotiationResult
    {
        [MessagePackObject]
        public sealed class Request
        {
            [Key(0)] public bool IsSuccess;
        }

        [MessagePackObject]
        public sealed class Response
        {
            [Key(0)] public bool IsSuccess;
        }
    }

    /// <summary>Sent when a connection closes.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Disconnection
    {
        [Key(0)] public bool IsDisposing;
        [Key(1)] public string Message;
    }

    /// <summary>Re-creation of the client's channels on a server that sees the connection as new.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class ChannelRestore
    {
        [MessagePackObject]
        public sealed class StateRequest
        {
            [Key(0)] public uint[] ChannelIDs;
            [Key(1)] public uint[] ChannelParentIDs;
            /// <summary>JSON of the request that opened each channel.</summary>
            [Key(2)] public string[] ChannelInitRequest;
            /// <summary>Protocol type id of each opening request (ushort.MaxValue for none).</summary>
            [Key(3)] public ushort[] ChannelInitReqType;
            [Key(4)] public byte[] ChannelSerializer;
        }

        [MessagePackObject]
        public sealed class StateResponse
        {
            [Key(0)] public uint[] ChannelIDs;
            [Key(1)] public bool IsSuccess;
        }
    }
}

namespace Welbelio.SPChannel.Messages.ChannelManagement
{
    /// <summary>Answer to a channel-opening request: the new channel's id, or why it was refused.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ChannelOpenResponse
    {
        [Key(0)] public bool IsSuccess;
        [Key(1)] public uint ChannelID;
        [Key(2)] public string Reason;
        [Key(3)] public int ReasonCode;
        /// <summary>Free data the accepting side attaches for the opener.</summary>
        [Key(4)] public object UserData;
    }

    /// <summary>Tells the peer that a channel was disposed.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class DisposedEvent
    {
        [Key(0)] public uint ChannelID;
        [Key(1)] public string Message;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class MainChannelOpen
    {
        [MessagePackObject]
        public sealed class Request
        {
            [Key(0)] public string Name;
        }
    }
}

namespace Welbelio.SPChannel.Messages.ReliableOrdererChannel
{
    /// <summary>Message ids received in order (acknowledged) and ids found missing (to resend).</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Acks
    {
        [Key(0)] public List<uint> received;
        [Key(1)] public List<uint> missing;
    }
}

namespace Welbelio.SPChannel.Messages.StreamChannel
{
    /// <summary>Last message of a stream: the total number of bytes written.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class StreamDisposed
    {
        [Key(0)] public long ExpectedLength;
    }
}

namespace Welbelio.SPChannel.Messages.RequestCancellation
{
    /// <summary>Asks the peer to cancel the request RequestId running on channel ChannelId.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request
    {
        [Key(0)] public uint ChannelId;
        [Key(1)] public uint RequestId;
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response
    {
        [Key(0)] public bool IsSuccess;
    }

    /// <summary>Sent instead of a response when a request was cancelled.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class CancelationConfirmation
    {
        [Key(0)] public bool IsSuccess;
    }
}

namespace Welbelio.SPChannel.Messages.RequestMonitor
{
    /// <summary>Status query for one request (RequestId) or several (RequestIds).</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class StatusRequest
    {
        [Key(0)] public uint ChannelId;
        [Key(1)] public uint RequestId;
        [Key(2)] public ICollection<uint> RequestIds;
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class StatusResponse
    {
        [Key(0)] public bool IsSuccess;
        [Key(1)] public bool IsRunning;
        [Key(2)] public float Progress;
        [Key(3)] public string Status;
        [Key(4)] public string Data;
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class StatusResponseBatch
    {
        [Key(0)] public bool IsSuccess;
        [Key(1)] public Dictionary<uint, StatusResponse> Responses;
    }
}

namespace Welbelio.SPChannel.Messages.Mesh
{
    /// <summary>A mesh node introducing itself on a new connection.</summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static class Registration
    {
        [MessagePackObject]
        public sealed class Request
        {
            [Key(0)] public uint NodeId;
        }

        [MessagePackObject]
        public sealed class Response
        {
            [Key(0)] public bool IsSuccess;
            [Key(1)] public uint NodeId;
        }
    }
}

namespace Welbelio.SPChannel.Messages.TunnelChannel
{
    /// <summary>One transport frame (header + payload) of a connection carried over a tunnel channel.</summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class TunnelMessage
    {
        [Key(0)] public byte[] Header;
        [Key(1)] public byte[] Payload;
        [Key(2)] public bool IsFastMessage;
    }
}
