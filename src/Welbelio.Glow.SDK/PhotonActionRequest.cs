/*
 * Holds an incoming action request in a form MessagePack can serialize: connection details,
 * method, URL parts, query, cookies, form fields, uploaded files and the body. The body is either
 * an inline byte segment or a stream descriptor that GetBodyStreamAsync opens through
 * s_OpenStreamCB. The first stream obtained is cached and both body fields are then cleared, so
 * later readers get that same stream. The raw dictionaries are exposed through interface views
 * that are built lazily, and Reset returns the dictionaries to their pools, unless flagged
 * otherwise, and clears every field so the instance can be reused.
 */
using MessagePack;
using MessagePack.Formatters;
using Welbelio.Glow.SDK.Photons;
using Welbelio.Glow.SDK.Photons.Formatters;
using Welbelio.Glow.SDK.Photons.Internal;
using StringValuesInterningFormatter = Welbelio.Glow.SDK.Photons.Internal.StringValuesInterningFormatter;
using System;
using System.Buffers;
using System.Collections.Generic;
using System.IO;
using System.Runtime.CompilerServices;
using System.Text;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK
{
    [Serializable][MessagePackObject]
    public sealed class PhotonActionRequest: PhotonRequest, IPhotonActionRequest
    {

        /// <summary>
        /// GetBodyStreamAsync calls this to open the stream that BodyStreamInfo describes. The
        /// default returns an empty stream, so until it is replaced a body that exists only as
        /// stream info reads as empty.
        /// </summary>
        internal static Func<Photons.StreamInfo, Task<Stream>> s_OpenStreamCB = _ => Task.FromResult(Stream.Null);

        /// <summary>
        /// The message keys declared here run from 10 to 37, which is KeyBase up to KeyBase +
        /// KeyCount - 1 (10 + 28 - 1 = 37).
        /// </summary>
        protected const int KeyBase = 10;
        protected const int KeyCount = 28;


        /// <summary>
        /// When a doNotRecycle flag is true, Reset drops that dictionary without returning it to
        /// the pool, and Reset clears all four flags afterwards. The cached_ fields hold the
        /// interface views built on first access.
        /// </summary>
        [IgnoreMember][JsonIgnore] internal bool doNotRecycle_Query;
        [IgnoreMember][JsonIgnore] QueryDictionary cached_QueryDictionary;
        [IgnoreMember][JsonIgnore] internal bool doNotRecycle_Cookies;
        [IgnoreMember][JsonIgnore] CookieDictionary cached_CookiesDictionary;
        [IgnoreMember][JsonIgnore] internal bool doNotRecycle_Form;
        [IgnoreMember][JsonIgnore] FormDictionary cached_FormDictionary;
        [IgnoreMember][JsonIgnore] internal bool doNotRecycle_Files;
        [IgnoreMember][JsonIgnore] FormFilesDictionary cached_FilesDictionary;

        /// <summary>
        /// The opened body stream. Once it is set, GetBodyStreamAsync returns it without looking at
        /// BodyZeroPayload or BodyStreamInfo.
        /// </summary>
        [JsonIgnore][IgnoreMember] internal Stream   _cached_Stream;


        [Key((10))] public ClientConnectionTypes  ConnectionType          { get; set; }
        [Key((11))] public RestClientConnectionInfo RestConnectionInfo       { get; set; }
        [Key((12))] public gRPCClientConnectionInfo GRPCClientConnectionInfo { get; set; }
        [Key((13))] public SignalRClientConnectionInfo SignalRConnectionInfo { get; set; }
        [Key((20))] public object                 CustomConnectionInfo     { get; set; }

        [JsonIgnore][IgnoreMember]
        public IClientConnectionInfo              ConnectionInfo {
            // Picks the first of the Rest, SignalR, gRPC and custom info that is set and
            // implements IClientConnectionInfo, in that order rather than key order. With none of
            // them, each access returns a new UnknownClientConnectionInfo.
            get => RestConnectionInfo as IClientConnectionInfo ??
                   SignalRConnectionInfo as IClientConnectionInfo ??
                   GRPCClientConnectionInfo as IClientConnectionInfo ??
                   CustomConnectionInfo as IClientConnectionInfo
                             ?? new UnknownClientConnectionInfo();
        }

        [Key((21))] public Methods   Method           { get; set; }
        [Key((22))][MessagePackFormatter(typeof(StringInterningFormatter))]
        public string FullUrl          { get; set; }
        [JsonIgnore][IgnoreMember]
        public Uri    Url              { get => string.IsNullOrEmpty(FullUrl) ? null : new Uri(FullUrl); set => FullUrl = value?.ToString(); }
        [Key((23))][MessagePackFormatter(typeof(StringInterningFormatter))]
        public string Protocol         { get; set; }
        [Key((24))] public long?       ContentLength    { get; set; }
        [Key((25))][MessagePackFormatter(typeof(StringInterningFormatter))]
        public string ContentType      { get; set; }

        [Key((26))][MessagePackFormatter(typeof(StringValuesInterningFormatter))] public Microsoft.Extensions.Primitives.StringValues PathBase { get; set; }
        [Key((27))][MessagePackFormatter(typeof(StringValuesInterningFormatter))]  public Microsoft.Extensions.Primitives.StringValues Params  { get; set; }

        [Key(28)][MessagePackFormatter(typeof(CaseInsensitiveStringValueRecyclableDictionaryFormatter))]  public Dictionary<string, Microsoft.Extensions.Primitives.StringValues> Query    { get; set; }
        [JsonIgnore][IgnoreMember]   IRequestQuery      IPhotonActionRequest.Query
        {
            get
            {
                // Double-checked lazy creation: the unlocked read skips the lock once the view
                // exists, and ??= under the lock keeps two threads from each building one. The
                // view wraps whatever Query held at first access and is not rebuilt if Query is
                // reassigned later; only Reset clears it. The Cookies, Form and Files views below
                // follow the same pattern.
                var q = cached_QueryDictionary;
                if (q == null)
                    lock (this)
                        q = cached_QueryDictionary ??= new QueryDictionary(Query);
                return q;
            }
        }

        [Key((29))][MessagePackFormatter(typeof(CaseInsensitiveRecyclableDictionaryFormatter<Cookie>))]     public Dictionary<string, Cookie>              Cookies  { get; set; }
        [JsonIgnore][IgnoreMember]   ICookieDictionary  IPhotonActionRequest.Cookies
        {
            get
            {
                var c = cached_CookiesDictionary;
                if (c == null)
                    lock (this)
                        c = cached_CookiesDictionary ??= new CookieDictionary(Cookies);
                return c;
            }
        }

        [Key((30))][MessagePackFormatter(typeof(CaseInsensitiveStringValueRecyclableDictionaryFormatter))]  public Dictionary<string, Microsoft.Extensions.Primitives.StringValues> Form     { get; set; }
        [JsonIgnore][IgnoreMember]   IFormDictionary    IPhotonActionRequest.Form
        {
            get
            {
                var f = cached_FormDictionary;
                if (f == null)
                    lock (this)
                        f = cached_FormDictionary ??= new FormDictionary(Form);
                return f;
            }
        }

        [Key((31))][MessagePackFormatter(typeof(CaseInsensitiveRecyclableDictionaryFormatter<FormFile>))]   public Dictionary<string, FormFile>           Files    { get; set; }
        [JsonIgnore][IgnoreMember]   IFormFilesDictionary IPhotonActionRequest.Files
        {
            get
            {
                var f = cached_FilesDictionary;
                if (f == null)
                    lock (this)
                        f = cached_FilesDictionary ??= new FormFilesDictionary(Files);
                return f;
            }
        }


        [Key((36))] public Photons.StreamInfo         BodyStreamInfo   { get; set; }
        [Key((37))] public ArraySegment<byte>         BodyZeroPayload  { get; set; }

        [JsonIgnore][IgnoreMember]   public Microsoft.Extensions.Primitives.StringValues Path { get; set; }
        /// <summary>
        /// True when no stream has been opened and no stream descriptor is set, so any body there
        /// is lives in the inline segment.
        /// </summary>
        [JsonIgnore][IgnoreMember] public bool          IsOnlyBodyZeroPayload => _cached_Stream == null && BodyStreamInfo == null;
        /// <summary>
        /// Gives the first value of the Host header, or an empty string when Headers is null or has
        /// no Host entry; the setter writes through the IPhoton view of Headers.
        /// </summary>
        [JsonIgnore][IgnoreMember] public string        Host { get { Microsoft.Extensions.Primitives.StringValues h = default; return (Headers?.TryGetValue("Host", out h) ?? false) ? h[0] : string.Empty; } set { ((IDictionary<string, Microsoft.Extensions.Primitives.StringValues>)((IPhoton)this).Headers)["Host"] = value; } }
        [JsonIgnore][IgnoreMember] public string        Scheme => Url?.Scheme;


        public Task<Stream>     GetBodyStreamAsync() =>
            GetBodyStreamAsync(CancellationToken.None);
        public async Task<Stream>     GetBodyStreamAsync(CancellationToken cancellationToken)
        {
            if(_cached_Stream != null) return _cached_Stream;
            // With neither an inline payload nor a descriptor there is no body, and Stream.Null is
            // cached so that later calls take the first branch.
            if(BodyZeroPayload.Array == null && BodyStreamInfo == null){
                return _cached_Stream = Stream.Null;
            }


            if(BodyZeroPayload.Array != null){
                // Wraps the segment read-only: a segment with Offset 4 and Count 10 gives a
                // 10-byte stream starting at Array[4]. Clearing both body fields afterwards leaves
                // the cached stream as the only source of the body.
                var memStream = new MemoryStream(BodyZeroPayload.Array, BodyZeroPayload.Offset, BodyZeroPayload.Count, writable: false);

                BodyZeroPayload = default;
                BodyStreamInfo = null;

                return _cached_Stream = memStream;
            }
            else if(BodyStreamInfo != null){
                // A null callback, or a callback that returns a null task, gives Stream.Null. The
                // descriptor is cleared only after the await, so if opening throws it stays set
                // and a later call tries again.
                var s = await (s_OpenStreamCB?.Invoke(BodyStreamInfo) ?? Task.FromResult(Stream.Null));
                BodyZeroPayload = default;
                BodyStreamInfo = null;

                return _cached_Stream = s;
            }

            return _cached_Stream = Stream.Null;
        }

        /// <summary>
        /// The previous cached stream is swapped out atomically and disposed unless it is the same
        /// object. Passing null disposes the old stream, and since both body fields are cleared,
        /// later reads then return Stream.Null.
        /// </summary>
        public void SetBodyStream(Stream stream)
        {
            BodyZeroPayload = default;
            BodyStreamInfo = null;

            if(_cached_Stream != stream) Interlocked.Exchange(ref _cached_Stream, stream)?.Dispose();
        }

        public async Task<byte[]> ReadBodyAsync(long maxLength = 30 * 1024 * 1024, CancellationToken cancellationToken = default)
        {
            using (Stream body = await GetBodyStreamAsync(cancellationToken))
            {
                // maxLength is 31,457,280 bytes (30 MiB) by default. ContentLength, or 102,400
                // bytes when it is unknown, serves as the initial size.
                using (LimitedMemoryStream reader = new LimitedMemoryStream(maxLength,(int)ContentLength.GetValueOrDefault(100*1024)))
                {
                    await body.CopyToAsync(reader, 81920, cancellationToken);
                    return reader.ToArray();
                }
            }
        }

        public async Task<string>     ReadBodyAsUTF8Async(long maxLength = 30 * 1024 * 1024, CancellationToken cancellationToken = default)
        {
            var bytes = await ReadBodyAsync(maxLength, cancellationToken);
            // The StreamReader also honours a leading byte order mark, which is therefore left out
            // of the string.
            using (var reader = new StreamReader(new MemoryStream(bytes), Encoding.UTF8))
                 return await reader.ReadToEndAsync();
        }

        /// <summary>
        /// Leaves _cached_Stream alone, so once a body stream has been opened GetBodyStreamAsync
        /// keeps returning that stream instead of this text. A null value makes GetBytes throw.
        /// </summary>
        public void WriteBody(string value)
        {
            BodyStreamInfo = null;
            BodyZeroPayload = new ArraySegment<byte>(Encoding.UTF8.GetBytes(value));
        }

        public Task CopyBodyToAsync(Stream destination) =>
            CopyBodyToAsync(destination, CancellationToken.None);
        public Task CopyBodyToAsync(Stream destination, CancellationToken cancellationToken) =>
            CopyBodyToAsync(destination, 8192, cancellationToken);
        /// <summary>
        /// Goes through GetBodyStreamAsync, so an inline payload is first turned into the cached
        /// stream, and the stream is disposed after the copy.
        /// </summary>
        public async Task CopyBodyToAsync(Stream destination, int bufferSize, CancellationToken cancellationToken)
        {
            var body = await GetBodyStreamAsync();
            if(body != null)
            {
                using(body)
                    await body.CopyToAsync(destination, bufferSize, cancellationToken);
            }
        }

        /// <summary>
        /// Uses Url, which is null when FullUrl is empty, and in that case the result is null too.
        /// </summary>
        public Uri GetUrlWithQueryParameters(params (string key, string Value)[] queryParameters) =>
            GetUrlWithQueryParameters(Url, Query, queryParameters);
        public static Uri GetUrlWithQueryParameters(Uri url, Dictionary<string, Microsoft.Extensions.Primitives.StringValues> query, params (string key, string Value)[] queryParameters)
        {
            if(url == null || queryParameters == null) return url;

            var q = new Dictionary<string, Microsoft.Extensions.Primitives.StringValues>((query?.Count ?? 0)+queryParameters.Length, StringComparer.OrdinalIgnoreCase);
            if(query != null)
                foreach(var kvp in query) q[kvp.Key] = kvp.Value;
            foreach((string key, string Value) parameter in queryParameters)
            {
                if(parameter.key != null) q[parameter.key] = parameter.Value ?? string.Empty;
            }

            var builder  = new StringBuilder();
            builder.Append(url.Scheme);
            builder.Append("://");
            builder.Append(url.Authority);
            builder.Append(url.AbsolutePath);
            builder.Append('?');

            foreach(var kvp in q)
            {
                var encodedKey = Uri.EscapeDataString(kvp.Key);
                foreach(var val in kvp.Value)
                {
                    builder.Append(encodedKey);
                    builder.Append('=');
                    builder.Append(Uri.EscapeDataString(val));
                    builder.Append('&');
                }
            }
            return new Uri(builder.ToString());
        }


        public string GetCookieValue(string Key)
        {
            Cookie cookie = null;
            Cookies?.TryGetValue(Key, out cookie);
            return cookie?.Value;
        }

        /// <summary>
        /// Returns true for an existing cookie even when its value is null, so the result reports
        /// presence, not value.
        /// </summary>
        public bool GetCookieValue(string Key, out string Cookie)
        {
            Cookie cookie = null;
            Cookie = null;
            if (Cookies == null || !Cookies.TryGetValue(Key, out cookie))
                return false;
            Cookie = cookie?.Value;
            return true;
        }

        /// <summary>
        /// Replaces any cookie under Key with a new one that carries only Value. A dictionary
        /// created here uses the default comparer, so its keys match case-sensitively.
        /// </summary>
        public ICookie SetCookie(string Key, string Value)
        {
            var newCookie = new Cookie
            {
                Value = Value
            };
            if (Cookies == null)
                Cookies = new Dictionary<string, Cookie>{ { Key, newCookie } };
            else
                Cookies[Key] = newCookie;
            return newCookie;
        }

        /// <summary>
        /// Dictionaries go back to their pools before the fields are nulled, and the flags are
        /// cleared only after they have been checked. The cached views are dropped along with their
        /// dictionaries. The body stream is forgotten here, not disposed.
        /// </summary>
        public override void Reset()
        {
            base.Reset();

            if (!doNotRecycle_Query)
                CaseInsensitiveStringValueRecyclableDictionaryFormatter.Recycle(Query);
            if (!doNotRecycle_Cookies)
                CaseInsensitiveRecyclableDictionaryFormatter<Cookie>.Recycle(Cookies);
            if (!doNotRecycle_Form)
                CaseInsensitiveStringValueRecyclableDictionaryFormatter.Recycle(Form);
            if (!doNotRecycle_Files)
                CaseInsensitiveRecyclableDictionaryFormatter<FormFile>.Recycle(Files);
            doNotRecycle_Query       = doNotRecycle_Cookies= doNotRecycle_Form= doNotRecycle_Files = false;

            ConnectionType             = ClientConnectionTypes.Unknown;
            RestConnectionInfo          = null;
            GRPCClientConnectionInfo    = null;
            SignalRConnectionInfo       = null;
            CustomConnectionInfo        = null;
            Method                     = Methods.None;
            Url                         = null;
            Protocol                    = null;
            ContentLength               = null;
            ContentType                 = null;
            PathBase                    = Microsoft.Extensions.Primitives.StringValues.Empty;
            Params                      = Microsoft.Extensions.Primitives.StringValues.Empty;
            Path                        = Microsoft.Extensions.Primitives.StringValues.Empty;
            Cookies                     = null;
            cached_CookiesDictionary    = null;
            Query                       = null;
            cached_QueryDictionary      = null;
            Form                        = null;
            cached_FormDictionary       = null;
            Files                       = null;
            cached_FilesDictionary      = null;
            BodyStreamInfo              = null;
            BodyZeroPayload             = default;

            _cached_Stream              = null;
        }
    }
}
