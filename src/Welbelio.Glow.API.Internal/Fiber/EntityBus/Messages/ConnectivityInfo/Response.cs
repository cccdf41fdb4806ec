/*
 * Returns connectivity details as a list of fibers. Each fiber has its client id, quantum space,
 * service name and a list of endpoints that describe remote peers. Every member uses a string key,
 * so MessagePack writes maps keyed by name; renaming a key string breaks agreement with the other
 * side. Repeated strings such as endpoints and entity ids go through the interning formatter, so
 * equal values share one string instance after deserialization.
 */
using System.Collections.Generic;
using System.ComponentModel;
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;

namespace Welbelio.Glow.API.Internal.Fiber.EntityBus.Messages.ConnectivityInfo;

[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : FiberMsg
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class FiberConnectivityInfo
    {
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public sealed class EndpointInfo
        {
            [Key("RemoteEndpoint")]
            [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
            public string RemoteEndpoint { get; set; }
            
            [Key("RemoteEntityId")]
            [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
            public string RemoteEntityId { get; set; }

            [Key("RemoteEntityType")]
            public EntityTypes RemoteEntityType { get; set; }

            [Key("IsOpen")]
            public bool IsOpen { get; set; }

            [Key("RTT")]
            public int RTT { get; set; }

            [Key("IsP2P")]
            public bool IsP2P { get; set; }
        }

        [Key("ClientId")]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string ClientId { get; set; }
        
        [Key("QuantumSpace")]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string QuantumSpace { get; set; }
        
        [Key("ServiceName")]
        [MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        public string ServiceName { get; set; }
        
        [Key("Endpoints")]
        public List<EndpointInfo> Endpoints { get; set; }
    }
    
    [Key("IsSuccess")]
    public bool IsSuccess { get; set; }
    [Key("Message")]
    public string Message  { get; set; }
    
    /// <summary>
    /// Fibers holds one entry per reported fiber, while IsSuccess and Message describe the response
    /// as a whole.
    /// </summary>
    [Key("Fibers")]
    public List<FiberConnectivityInfo> Fibers { get; set; }
}
