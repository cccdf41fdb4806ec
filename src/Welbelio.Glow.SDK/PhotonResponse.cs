/*
 * Adds response flags and an HTTP status code to the photon base, with MessagePack keys following
 * the base's. It also holds an internal return value that is kept out of both JSON and MessagePack
 * output.
 */
namespace Welbelio.Glow.SDK;

using MessagePack;
using System.Net;
using System.Text.Json.Serialization;

[Serializable]
public abstract class PhotonResponse
        : Photon, IPhotonResponse
{
    protected const int KeyBase = Photon.KeyBase + Photon.KeyCount;

    [Flags]
    public enum PhotonResponseFlags : byte
    {
        None = 0,
        IsAsyncEnumerable   = 1,
        RequestLogEnrichment = 2,
        NoPhotonResponse    = 4,

        // Other names the hosts use for the flags above.
        ContainsStream      = IsAsyncEnumerable,
        MoreMessages        = IsAsyncEnumerable,
        ContainsTracingInformation = RequestLogEnrichment,
    }

    protected const int KeyCount = 2;
    [Key(KeyBase + 0)] public PhotonResponseFlags ResponseFlags { get; set; }
    [Key(KeyBase + 1)] public HttpStatusCode StatusCode { get; set; } = HttpStatusCode.InternalServerError;

    [JsonIgnore] [MessagePack.IgnoreMember]
    internal object HiddenMethodRet;


    public override void Reset()
    {
        base.Reset();

        ResponseFlags = PhotonResponseFlags.None;
        // Reset leaves StatusCode at 0, not the InternalServerError value a new instance starts
        // with.
        StatusCode = 0;
        HiddenMethodRet = null;
    }
}
