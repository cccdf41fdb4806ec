/*
 * Holds the result of an action for serialization: status from the base type, response flags,
 * redirect, content type, cookies, caching keys, and a body kept either as bytes in BodyPayload or
 * as a stream object in BodyStreamId. The SetBody overloads leave only one of the two set, while
 * WriteBody assigns just BodyPayload. Trim drops an empty cookie dictionary. Reset returns the
 * cookies to the pool and restores the defaults, with status 500, so the instance can be reused.
 */
using MessagePack;
using Welbelio.Glow.SDK.Photons.Formatters;
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;

namespace Welbelio.Glow.SDK
{
    [Serializable][MessagePackObject]
    public sealed class PhotonActionResponse : PhotonResponse, IPhotonActionResponse
    {
        [Flags] public enum PhotonActionResponseFlags : byte
        {
            None = 0,
            IsStreamFromPrismRequest = 1,
            /// <summary>
            /// An alias with the same value, 1, so both names test the same bit.
            /// </summary>
            IsBridgedPrismStream = IsStreamFromPrismRequest,
        }

        /// <summary>
        /// Keys 7 to 13 below fill KeyBase up to KeyBase + KeyCount - 1 (7 + 7 - 1 = 13).
        /// </summary>
        protected const int KeyBase = 7;
        protected const int KeyCount = 7;

        [Key((7))] public PhotonActionResponseFlags  ActionResponseFlags  { get; set; }
        [Key((8))] public string RedirectUri    { get; set; }
        [Key((9))] public string   ContentType    { get; set; }
        [Key((10))] public Dictionary<string, Cookie> Cookies   { get; set; }
        [JsonIgnore][IgnoreMember]   ICookieDictionary  IPhotonActionResponse.Cookies
        {
            get
            {
                // Unlike the request views, this getter first fills a null Cookies with a pooled
                // dictionary, so writes through the view land in Cookies. Trim recycles that
                // dictionary again if it stays empty.
                var c = cached_CookiesDictionary;
                if (c == null)
                    lock (this)
                        c = cached_CookiesDictionary ??= new CookieDictionary( Cookies ??= CaseInsensitiveRecyclableDictionaryFormatter<Cookie>.GetObject() );
                return c;
            }
        }


        [Key((11))] public byte[] BodyPayload { get; set; }
        [JsonIgnore][IgnoreMember]   byte[] IPhotonActionResponse.Body { get { return BodyPayload; } set { SetBody(value); } }

        [Key((12))] public object BodyStreamId { get; set; }
        /// <summary>
        /// Yields BodyStreamId only when it holds a Stream, and null otherwise.
        /// </summary>
        [JsonIgnore][IgnoreMember]   Stream IPhotonActionResponse.BodyStream { get { return BodyStreamId as Stream; } set { SetBody(value); } }


        [Key((13))] public string[]  ResponseCaching_VaryByQueryKeys    { get; set; }

        /// <summary>
        /// Set by the host that received the request when its connection can be upgraded.
        /// </summary>
        [JsonIgnore][IgnoreMember]   public IPhotonSocket Socket { get; set; }

        [IgnoreMember][JsonIgnore] CookieDictionary cached_CookiesDictionary;

        public async Task<string>     ReadBodyAsUTF8Async(long maxLength = 30 * 1024 * 1024, CancellationToken cancellationToken = default)
        {
            // Decodes BodyPayload as it is and gives null when it is null; a body set through
            // SetBody(Stream) is not read here.
            return BodyPayload == null? null: System.Text.Encoding.UTF8.GetString(BodyPayload);
        }
        /// <summary>
        /// Unlike SetBody, this leaves BodyStreamId as it is, so both body fields can end up set.
        /// </summary>
        public void WriteBody(string value)
        {
            BodyPayload = value == null? null: System.Text.Encoding.UTF8.GetBytes(value);
        }
        public void WriteBody(byte[] value)
        {
            BodyPayload = value;
        }

        public string GetCookieValue(string Key)
        {
            Cookie cookie = null;
            Cookies?.TryGetValue(Key, out cookie);
            return cookie?.Value;
        }

        public bool GetCookieValue(string Key, out string Cookie)
        {
            Cookie cookie = null;
            Cookie = null;
            if (Cookies == null || !Cookies.TryGetValue(Key, out cookie))
                return false;
            Cookie = cookie?.Value;
            return true;
        }

        public ICookie SetCookie(string Key, string Value)
        {
            var newCookie = new Cookie
            {
                Value = Value
            };
            // A dictionary created here uses the default, case-sensitive comparer.
            if (Cookies == null)
                Cookies = new Dictionary<string, Cookie> { { Key, newCookie } };
            else
                Cookies[Key] = newCookie;
            return newCookie;
        }

        public void SetBody(byte[] payload)
        {
            BodyPayload = payload;
            BodyStreamId = null;
        }
        public void SetBody(string bodyText)
        {
            BodyPayload   = bodyText == null? null : Encoding.UTF8.GetBytes(bodyText);
            BodyStreamId  = null;
        }
        public void SetBody(Stream stream)
        {
            BodyPayload   = null;
            BodyStreamId  = stream;
        }

        public override void Trim()
        {
            base.Trim();

            // Recycles Cookies only when it exists but is empty, and drops the cached view with
            // it, so the next view access takes a fresh pooled dictionary.
            if(Cookies != null && Cookies.Count == 0)
            {
                CaseInsensitiveRecyclableDictionaryFormatter<Cookie>.Recycle(Cookies);
                Cookies = null;
                cached_CookiesDictionary = null;
            }
        }

        public PhotonActionResponse ShallowClone()
        {
            // The copy shares Cookies, the body array, the stream and the cached view with the
            // original, so a Reset of either one recycles a cookie dictionary that the other still
            // refers to.
            return this.MemberwiseClone() as PhotonActionResponse;
        }

        //    Response Helpers        =============================

        public static PhotonActionResponse OK =>
            new PhotonActionResponse
            {
                StatusCode = HttpStatusCode.OK,
                ContentType = "text/plain; charset=utf-8"
            };

        /// <summary>
        /// These helpers build a new instance on each access, so a caller may change the one it
        /// gets.
        /// </summary>
        public static PhotonActionResponse BadRequest =>
            new PhotonActionResponse
            {
                StatusCode = HttpStatusCode.BadRequest,
                ContentType = "text/plain; charset=utf-8"
            };

        public static PhotonActionResponse NotFound =>
            new PhotonActionResponse
            {
                StatusCode = HttpStatusCode.NotFound,
                ContentType = "text/plain; charset=utf-8"
            };

        public static PhotonActionResponse InternalServerError =>
            new PhotonActionResponse
            {
                StatusCode = HttpStatusCode.InternalServerError,
                ContentType = "text/plain; charset=utf-8"
            };

        public override void Reset()
        {
            base.Reset();

            // Goes back to the pool with no opt-out flag, before the field is cleared.
            CaseInsensitiveRecyclableDictionaryFormatter<Cookie>.Recycle(Cookies);

            StatusCode          = HttpStatusCode.InternalServerError;

            ActionResponseFlags       = default;
            RedirectUri     = default;
            ContentType     = default;
            Cookies         = default;
            cached_CookiesDictionary = default;
            BodyPayload     = default;
            BodyStreamId     = default;
            ResponseCaching_VaryByQueryKeys = default;
        }
    }
}
