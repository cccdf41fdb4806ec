/*
 * Sends push messages, RPC calls, connection probes and disconnect requests to push clients over
 * the Fiber message bus, and lists known clients from the application cache. A client id is
 * resolved to an entity id through the tenant-scoped "$sys$-pushhub" cache module, and that entity
 * id forms the routing key; broadcasts use the broadcast token instead. Payloads are encoded with
 * the serializer named in the client id, or, for broadcasts, in every format that succeeds.
 * Serializers are resolved from the injected service provider on each encode. Sends and probes
 * throw if Registry.FiberMQ is unset, while disconnect then returns a default result.
 */
using Microsoft.Extensions.DependencyInjection;
using Welbelio.Glow.API.Internal.Fiber.Common;
using Welbelio.Glow.API.Internal.Fiber.PushBus.Messages;
using Welbelio.Glow.SDK.Serialization.Abstractions;
using PushMessage = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.PushMessage;
using ProbeClient = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.ProbeClient;
using DisconnectClient = Welbelio.Glow.API.Internal.Fiber.PushBus.Messages.DisconnectClient;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.Firefly.SrvHost;
using Welbelio.Glow.SDK.Fiber;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Serialization;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

/// <summary>
/// Push service for a server host, built from a service provider and an app cache; it keeps no
/// per-call state beyond these two dependencies.
/// </summary>
[HideApiDocumentation]
internal sealed class PushService : IPushServiceWithBroadcast
{
    /// <summary>
    /// Used only to resolve the JSON, MsgPack, XML and Protobuf serializer interfaces when packing
    /// and unpacking payloads.
    /// </summary>
    private readonly IServiceProvider services;
    /// <summary>
    /// Holds the client id to entity id mapping under the "$sys$-pushhub" module, and its keys are
    /// what ListClientsAsync returns.
    /// </summary>
    private readonly IAppCacheService appCacheService;
    public PushService( IServiceProvider services, IAppCacheService appCacheService )
    {
        this.services = services;
        this.appCacheService = appCacheService;
    }
    /// <summary>
    /// Sentinel returned for a delivered fire-and-forget message, so callers using TResp = object
    /// can test for non-null to mean "sent".
    /// </summary>
    private static readonly object Success = new object();
    /// <summary>
    /// RPC path: the reply is decoded into TResponse with the serializer the reply names; default
    /// means no entity, no reply or an unserializable request.
    /// </summary>
    public ValueTask<TResponse?> PushCallAsync<TRequest, TResponse>(string clientId, PushTopic<TRequest, TResponse> topic, TRequest request, CancellationToken cancellationToken = default)
        => _sendMessage<TResponse>( null, clientId, topic.TopicName, request, isRPC: true, cancellationToken );

    /// <summary>
    /// Returns true only when _sendMessage hands back the Success sentinel, that is, the bus
    /// accepted the message.
    /// </summary>
    public async ValueTask<bool> PushMessageAsync<TMsg>(string clientId, PushTopic<TMsg> topic, TMsg message, CancellationToken cancellationToken = default)
    {
        var r = await _sendMessage<object>(moduleName: null, clientId, topic.TopicName, message, isRPC: false, cancellationToken);
        return r != null;
    }

    /// <summary>
    /// Broadcasts to a module by passing a null client id; the same sentinel test decides the
    /// boolean result.
    /// </summary>
    public async ValueTask<bool> PushBroadcastMessage<TMsg>(string moduleName, PushTopic<TMsg> topic, TMsg message, CancellationToken cancellationToken = default)
    {
        var r = await _sendMessage<object>(moduleName, clientId: null, topic.TopicName, message, isRPC: false, cancellationToken);
        return r != null;
    }

    /// <summary>
    /// Shared send path: validate, build the request, pack the payload, resolve a routing key, then
    /// either publish or call and decode. Lookup failures return default, while argument and
    /// serializer-resolution problems throw.
    /// </summary>
    private async ValueTask<TResp?> _sendMessage<TResp>(string? moduleName, string? clientId, string topic, object message, bool isRPC, CancellationToken cancellationToken)
    {
        // At least one target is required; with both blank the exception names clientId.
        if (string.IsNullOrWhiteSpace(clientId) && string.IsNullOrWhiteSpace(moduleName))
            throw new ArgumentNullException( nameof(clientId) );

        if (message is null)
            throw new ArgumentNullException( nameof(message) );

        if (topic is null)
            throw new ArgumentNullException( nameof(topic) );

        // The bus is read from the static registry on each call, not injected.
        var fiber = Registry.FiberMQ;

        if (fiber is null)
            throw new Exception( "No Fiber found" );

        // For a broadcast ClientId is null here; Flags marks RPC requests so the receiver knows a
        // reply is expected.
        var msg = new PushMessage.Request()
        {
            ServiceName = Registry.ServiceName,
            ClientId = clientId!,
            Topic = topic,
            Flags = (isRPC ? PushMessage.Request.eFlags.IsRPC : 0)
        };

        // A null client id selects the broadcast branch, which then requires a module name.
        if (clientId is null)
        {
            if (moduleName is null)
                throw new ArgumentNullException( nameof(moduleName) );

            // The payload is packed in every format, and formats that throw or decline are
            // skipped. A string yields Raw and Text entries plus whatever the registered
            // serializers accept; a byte[] yields Raw, while Text throws and is skipped.
            msg.Messages = new Dictionary<ClientId.Serializers, byte[]>();
            tryPackMsgInto<TResp>(msg.Messages, services, ClientId.Serializers.Raw, message);
            tryPackMsgInto<TResp>(msg.Messages, services, ClientId.Serializers.Text, message);
            tryPackMsgInto<TResp>(msg.Messages, services, ClientId.Serializers.Json, message);
            tryPackMsgInto<TResp>(msg.Messages, services, ClientId.Serializers.MsgPack, message);
            tryPackMsgInto<TResp>(msg.Messages, services, ClientId.Serializers.Xml, message);
            tryPackMsgInto<TResp>(msg.Messages, services, ClientId.Serializers.Protobuf, message);

            // Only an empty map is an error, so one working format is enough.
            if (msg.Messages.Count == 0)
                throw new Exception( "Could not serialize message." );
        }
        else
        {
            // The client id string is converted to a ClientId, whose Serializer picks the single
            // payload format for this client.
            var cid = (ClientId)clientId!;

            if (!cid.IsValid)
                throw new Exception( "Invalid client id" );

            // Unlike the broadcast path, exceptions from packMsg propagate here, such as a Raw
            // client sent a non-string, non-byte[] object.
            var msgPacked = packMsg(services, cid.Serializer, message);

            // A serializer that reports CanSerialize false leads to default, which
            // PushMessageAsync turns into false.
            if (msgPacked is null)
                return default;

            msg.Message = msgPacked;
        }

        string routingKey;

        // Broadcasts route by the broadcast token; unicasts need the client's entity id.
        if (clientId is null)
        {
            routingKey = fiber.BuildRoutingKey( Constants.TopicBroadcastToken, true );
        }
        else
        {
            // Any cache failure or missing entry yields null and the send is abandoned with
            // default.
            var entityId = await getEntityIdFromClientId( clientId, cancellationToken );

            if (entityId is null)
                return default;

            routingKey = fiber.BuildRoutingKey( Constants.TopicEntityIdToken, entityId!, true );
        }

        // Fire-and-forget: SendMessage returning false becomes default, and true becomes the
        // Success sentinel.
        if (!isRPC)
        {
            if (!await fiber.SendMessage( API.Internal.Fiber.PushBus.Constants.ExchangeName, routingKey, msg ).ConfigureAwait( false ))
                return default;

            return (TResp)Success!;
        }
        else
        {
            // A reply of any other type is treated like no reply.
            var result = await fiber.CallAsync( API.Internal.Fiber.PushBus.Constants.ExchangeName, routingKey, msg, cancellationToken ).ConfigureAwait( false ) is PushMessage.Response response ? response : null;

            if (result is null)
                return default;

            // The reply carries its own serializer, which may differ from the one used for the
            // request.
            return unPackMsg<TResp>( services, result.Serializer, result.Message )!;
        }
    }

    /// <summary>
    /// Returns null on a blank or missing cache entry and on any exception, because the catch also
    /// absorbs the NullReferenceException thrown just below and any cancellation.
    /// </summary>
    private async Task<string> getEntityIdFromClientId(string clientId, CancellationToken cancellationToken)
    {
        try
        {
            var moduleName = "$sys$-pushhub";

            // Reads from the tenant scope, so the same client id maps to entities per tenant.
            var entityId = await appCacheService.ReadAsync<string>( moduleName, clientId, cancellationToken, GlowAppScope.Tenant );

            if (string.IsNullOrWhiteSpace( entityId ))
                throw new NullReferenceException( "Could not find EntityId for client" );

            return entityId;
        }
        catch
        {
            // null! satisfies the non-nullable return type; callers check for null.
            return null!;
        }
    }

    /// <summary>
    /// Packs one format into the map, silently dropping failures, so a single bad serializer cannot
    /// block a broadcast.
    /// </summary>
    internal static void tryPackMsgInto<TResp>(Dictionary<ClientId.Serializers, byte[]> msges, IServiceProvider services, ClientId.Serializers serializer, object message)
    {
        try
        {
            var msgPacked = packMsg(services, serializer, message);

            // Each serializer writes its own key, so the six calls never overwrite each other.
            if (msgPacked is not null)
                msges[serializer] = msgPacked;
        }
        catch { }
    }

    /// <summary>
    /// Raw and Text are handled inline; other formats map the enum to a service interface, resolve
    /// it, and return null when it declines the message.
    /// </summary>
    private static byte[]? packMsg(IServiceProvider services, ClientId.Serializers serializer, object message)
    {
        if (serializer == ClientId.Serializers.Raw)
        {
            // A byte[] is returned as the same array; a string becomes UTF-8 bytes.
            if (message is byte[] rawBytes)
                return rawBytes;
            else if (message is string strMsg)
                return Encoding.UTF8.GetBytes( strMsg );
            else
                throw new Exception( "Serialization (Raw) error. Unknown message type (" + (message?.GetType()?.Name ?? "[null]") + ")" );
        }
        else if (serializer == ClientId.Serializers.Text)
        {
            // Text accepts only strings, so a byte[] fails here even though Raw takes it.
            if (message is string strMsg)
                return Encoding.UTF8.GetBytes( strMsg );
            else
                throw new Exception( "Serialization (Text) error. Unknown message type (" + (message?.GetType()?.Name ?? "[null]") + ")" );
        }

        // Note: keep the next in sync with ClientId::Serializers
        Type? serType = null;

        // The enum to interface mapping must match the one in unPackMsg; unmapped values fall
        // through to the exception below.
        if (serializer == ClientId.Serializers.Json) { serType = typeof( SDK.IJsonSerializer ); }
        else if (serializer == ClientId.Serializers.MsgPack) { serType = typeof( SDK.IMsgPackSerializer ); }
        else if (serializer == ClientId.Serializers.Xml) { serType = typeof( SDK.IXmlSerializer ); }
        else if (serializer == ClientId.Serializers.Protobuf) { serType = typeof( SDK.IProtobufSerializer ); }

        if (serType is null)
            throw new Exception( $"Serialization error. Unknown serializer type ({serializer})" );

        if (services is null)
            throw new ArgumentNullException( nameof(services) );

        // The resolved service must implement ISerializer; a missing registration throws rather
        // than returning null.
        if (services.GetService( serType ) is not ISerializer tSerializer)
            throw new NullReferenceException( $"Could not get serializer {serType} from services" );

        // Returning null here is the only non-throwing refusal, and callers treat it as "format
        // not available".
        if (!tSerializer.CanSerialize( message ))
            return default;

        return tSerializer.Serialize( message );
    }

    /// <summary>
    /// Decodes a reply: Raw gives byte[] or UTF-8 string, Text gives only string, and other formats
    /// go through the matching IDeserializer.
    /// </summary>
    private static T? unPackMsg<T>(IServiceProvider services, ClientId.Serializers serializer, byte[] message )
    {
        var retType = typeof( T );

        if (serializer == ClientId.Serializers.Raw)
        {
            // T must be exactly byte[] or string; any other requested type throws.
            if (retType == typeof( byte[] ))
                return (T)(object)message;
            else if (retType == typeof( string ))
                return (T)(object)Encoding.UTF8.GetString( message );
            else
                throw new Exception( "Deserialization (Raw) error. Unknown message type (" + (message?.GetType()?.Name ?? "[null]") + ")" );
        }
        else if (serializer == ClientId.Serializers.Text)
        {
            if (retType == typeof( string ))
                return (T)(object)Encoding.UTF8.GetString( message );
            else
                throw new Exception( "Deserialization (Text) error. Unknown message type (" + (message?.GetType()?.Name ?? "[null]") + ")" );
        }

        // Note: keep the next in sync with ClientId::Serializers
        Type? deserType = null;

        // Same mapping as packMsg, resolved as IDeserializer instead of ISerializer.
        if (serializer == ClientId.Serializers.Json) { deserType = typeof( SDK.IJsonSerializer ); }
        else if (serializer == ClientId.Serializers.MsgPack) { deserType = typeof( SDK.IMsgPackSerializer ); }
        else if (serializer == ClientId.Serializers.Xml) { deserType = typeof( SDK.IXmlSerializer ); }
        else if (serializer == ClientId.Serializers.Protobuf) { deserType = typeof( SDK.IProtobufSerializer ); }

        if (deserType is null)
            throw new Exception( $"Deserialization error. Unknown deserializer type ({serializer})" );

        if (services is null)
            throw new ArgumentNullException( nameof(services) );

        // A registered service that lacks IDeserializer is reported the same way as a missing one.
        if (services.GetService( deserType ) is not IDeserializer tDeserializer)
            throw new NullReferenceException( $"Could not get deserializer {deserType} from services" );

        return tDeserializer.Deserialize<T>( message );
    }

    /// <summary>
    /// Probes the client's entity over the bus: an unknown entity or ClientNotFound gives false,
    /// other failure codes or a missing reply throw, and success returns the reported connection
    /// state.
    /// </summary>
    public async ValueTask<bool> IsConnectedAsync(string clientId, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace( clientId ))
            throw new ArgumentNullException( nameof(clientId) );

        var cid = (ClientId)clientId!;

        if (!cid.IsValid)
            throw new Exception( "Invalid client id" );

        var fiber = Registry.FiberMQ;

        if (fiber is null)
            throw new Exception( "No Fiber found" );

        var msg = new ProbeClient.Request()
        {
            ServiceName = Registry.ServiceName,
            ClientId = clientId!
        };

        // Same lookup as sending, so a cache miss means "not connected" rather than an error.
        var entityId = await getEntityIdFromClientId( clientId, cancellationToken );

        if (entityId is null)
            return false;

        var routingKey = fiber.BuildRoutingKey( Constants.TopicEntityIdToken, entityId!, true );

        var resp = await fiber.CallAsync( API.Internal.Fiber.PushBus.Constants.ExchangeName, routingKey, msg, cancellationToken ).ConfigureAwait( false );

        // Unlike disconnect, a missing or foreign reply here is thrown.
        if (resp is not ProbeClient.Response response)
            throw new Exception( "No response received" );

        if (response.ResultCode == ProbeClient.Response.ResultCodes.ClientNotFound)
            return false;
        else if (response.ResultCode != ProbeClient.Response.ResultCodes.IsSuccess)
            throw new Exception( response.Message ?? "Unknown error" );

        return response.IsClientConnected;
    }

    /// <summary>
    /// Streams the cache keys of the push hub module lazily; the attribute lets a token given
    /// through WithCancellation reach the cache enumeration.
    /// </summary>
    public async IAsyncEnumerable<string> ListClientsAsync([System.Runtime.CompilerServices.EnumeratorCancellation] CancellationToken cancellationToken = default)
    {
        var module = "$sys$-pushhub";
        await foreach (var item in appCacheService.ListKeysAsync( module, cancellationToken, GlowAppScope.Tenant ))
            yield return item;
    }

    /// <summary>
    /// Public disconnect always sends reason code 0 and no reason text.
    /// </summary>
    public ValueTask<DisconnectPushClientResult> DisconnectClientAsync(string clientId, CancellationToken cancellationToken = default)
        => _DisconnectClient( clientId, cancellationToken: cancellationToken );

    /// <summary>
    /// A missing bus or unknown client gives default rather than an error result; only a reply, or
    /// its absence, produces a filled DisconnectPushClientResult.
    /// </summary>
    private async ValueTask<DisconnectPushClientResult> _DisconnectClient(string clientId, byte ReasonCode = 0, string? Reason = null, CancellationToken cancellationToken = default)
    {
        if (string.IsNullOrWhiteSpace( clientId ))
            throw new ArgumentNullException( nameof(clientId) );

        var fiber = Registry.FiberMQ;

        // Unlike the send and probe paths, a missing bus does not throw.
        if (fiber is null)
            return default;

        string? clientEntityId = null;

        try
        {
            const string module = "$sys$-pushhub"; // PushHub cache module name

            // Same tenant-scoped lookup as getEntityIdFromClientId, inlined so any failure returns
            // default directly.
            clientEntityId = await appCacheService.ReadAsync<string>( module, clientId, cancellationToken, GlowAppScope.Tenant );

            if (string.IsNullOrWhiteSpace( clientEntityId ))
                return default;
        }
        catch
        {
            return default;
        }

        // Messages are routed to the entity that holds the client, not to the client id itself.
        var routingKey = fiber.BuildRoutingKey( Constants.TopicEntityIdToken, clientEntityId, true );

        var msg = new DisconnectClient.Request()
        {
            ServiceName = Registry.ServiceName,
            ClientId = clientId!,
            ReasonCode = ReasonCode,
            Reason = Reason
        };

        var respObj = await fiber.CallAsync(
            API.Internal.Fiber.PushBus.Constants.ExchangeName,
            routingKey,
            msg,
            cancellationToken ).ConfigureAwait( false );

        var resp = respObj as DisconnectClient.Response;

        // A missing or foreign reply is reported as RequestDeliveryFailed rather than thrown.
        if (resp is null)
            return new DisconnectPushClientResult() { IsSuccess = false, ResultCode = DisconnectPushClientResult.ResultCodes.RequestDeliveryFailed, Message = "No reply" };

        // Success maps straight through; on failure only ClientNotFound is kept, and every other
        // code becomes UnknownError with the reply's message.
        return resp.IsSuccess
            ? new DisconnectPushClientResult() { IsSuccess = true, ResultCode = DisconnectPushClientResult.ResultCodes.Success, Message = resp.Message }
            : new DisconnectPushClientResult()
            {
                IsSuccess = false,
                ResultCode = resp.ResultCode == DisconnectClient.Response.ResultCodes.ClientNotFound
            ? DisconnectPushClientResult.ResultCodes.ClientNotFound : DisconnectPushClientResult.ResultCodes.UnknownError,
                Message = resp.Message
            };
    }
}
