/*
 * Carries the result of an interop call: the inherited status code and response flags, plus a
 * type, flags for how the payload is encoded, the payload bytes, and an optional stream id and
 * length for streamed payloads. The static status properties give a response with only StatusCode
 * set. The header methods then fill headers in place and return the same instance, so calls can be
 * chained.
 */
namespace Welbelio.Glow.SDK;

using MessagePack;
using Microsoft.Extensions.Primitives;
using System.Net;

[Serializable]
[MessagePackObject]
public sealed class PhotonInteropResponse : PhotonResponse, IPhotonInteropResponse
{
    /// <summary>
    /// Keys continue after the ones the response base uses, so the five keys here do not collide
    /// with inherited MessagePack keys; KeyCount has to match them if a key is added.
    /// </summary>
    protected const int KeyBase = PhotonResponse.KeyBase + PhotonResponse.KeyCount;
    protected const int KeyCount = 5;

    [Flags]
    public enum PhotonInteropResponseFlags : byte
    {
        None = 0,
        IsMsgPackPayload = 1,
        IsJsonPayload    = 2,
        IsStreamingPayload = 4,

        // Other names the hosts use for the flags above.
        IsPayloadMsgPack = IsMsgPackPayload,
        MsgPack = IsMsgPackPayload,
        MSGPackSerialised = IsMsgPackPayload,
        IsPayloadJson = IsJsonPayload,
        Json = IsJsonPayload,
        JSONSerialised = IsJsonPayload,
        MessageStreamed = IsStreamingPayload,
        UseExtendedPayload = IsStreamingPayload,
    }

    [Key(KeyBase + 0)] public Type MsgType { get; set; }
    [Key(KeyBase + 1)] public PhotonInteropResponseFlags InteropResponseFlags { get; set; }
    [Key(KeyBase + 2)] public byte[] Payload { get; set; }
    [Key(KeyBase + 3)] public object PayloadStreamId { get; set; }
    [Key(KeyBase + 4)] public long? PayloadStreamLength { get; set; }

    /// <summary>
    /// Each read builds a new instance, so changing one returned response does not affect another.
    /// </summary>
    public static PhotonInteropResponse OK => new()
    {
        StatusCode = HttpStatusCode.OK
    };

    public static PhotonInteropResponse BadRequest => new()
    {
        StatusCode = HttpStatusCode.BadRequest
    };

    public static PhotonInteropResponse NotFound => new()
    {
        StatusCode = HttpStatusCode.NotFound
    };

    public static PhotonInteropResponse InternalServerError => new()
    {
        StatusCode = HttpStatusCode.InternalServerError
    };

    /// <summary>
    /// Writes through the inherited Headers dictionary, replacing any value already stored under
    /// the key.
    /// </summary>
    public  PhotonInteropResponse WithHeader(string key, StringValues values)
    {
        ((IPhoton)this).Headers[key] = values;
        return this;
    }

    public PhotonInteropResponse WithHeaders(IDictionary<string, StringValues> headers)
    {
        // A null dictionary is ignored; existing headers with the same key are overwritten.
        if (headers != null)
        {
            foreach (KeyValuePair<string, StringValues> item in headers)
            {
                ((IPhoton)this).Headers[item.Key] = item.Value;
            }
        }
        return this;
    }


    /// <summary>
    /// Implement IPhotonInteropResponse
    /// </summary>
    IPhotonInteropResponse IPhotonInteropResponse.WithHeader(string key, StringValues values) => WithHeader(key, values);
    /// <summary>
    /// Implement IPhotonInteropResponse
    /// </summary>
    IPhotonInteropResponse IPhotonInteropResponse.WithHeaders(IDictionary<string, StringValues> headers) => WithHeaders(headers);
}
