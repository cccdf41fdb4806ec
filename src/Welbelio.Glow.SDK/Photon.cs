/*
 * Base message type that carries an id, a parent nonce, ray and photon flags and a
 * case-insensitive header dictionary, serialized under MessagePack keys 0 to 4. The header
 * dictionary comes from a recyclable pool. The interface Headers property takes one lazily and
 * caches a wrapper around it, while Trim and Reset hand it back unless doNotRecycle_Headers is
 * set. Reset returns an instance to its default state so it can be reused.
 */
using MessagePack;

using Welbelio.Glow.SDK.Fiber;
using Welbelio.Glow.SDK.Photons.Formatters;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.SDK;

public abstract class Photon : FiberMsg, IPhoton
{
   protected const int KeyBase = 0;
   /// <summary>
   /// This class uses the five keys 0 to 4.
   /// </summary>
   protected const int KeyCount = 5;

   /// <summary>
   /// When true, Trim and Reset drop Headers without recycling it; Reset then sets this flag back
   /// to false.
   /// </summary>
   [MessagePack.IgnoreMember][JsonIgnore] internal bool doNotRecycle_Headers = false;
   [MessagePack.IgnoreMember][JsonIgnore] HeadersDictionary? cached_HeadersDictionary;
   [MessagePack.IgnoreMember][JsonIgnore] internal IServiceProvider? _Services;
   [Key(0)] public PhotonId PhotonId { get; set; }
   [JsonIgnore][IgnoreMember] string IPhoton.RayId => PhotonId.RayId.ToString();
   [JsonIgnore][IgnoreMember] string IPhoton.PhotonId => PhotonId.ToString();
   [Key(1)] public uint ParentPhotonIdNonce { get; set; }
   [Key(2)] public RayFlags RayFlags { get; set; }
   [Key(3)] public PhotonFlags PhotonFlags { get; set; }
   [Key(4)][MessagePackFormatter(typeof(CaseInsensitiveStringValueRecyclableDictionaryFormatter))]
   public Dictionary<string, Microsoft.Extensions.Primitives.StringValues>? Headers { get; set; }
   [JsonIgnore][IgnoreMember] IHeaderDictionary IPhoton.Headers
   {
      get
      {
         // Double-checked locking on this instance ensures that only one wrapper is created when
         // threads race on first access.
         if (cached_HeadersDictionary is null)
         {
            lock (this)
            {
               if (cached_HeadersDictionary is null)
               {
                  if (Headers is null)
                  {
                     // A photon with no headers gets a dictionary from the formatter's GetObject
                     // here, so the wrapper is built over a real dictionary.
                     Headers = CaseInsensitiveStringValueRecyclableDictionaryFormatter.GetObject();
                  }
                  cached_HeadersDictionary = new HeadersDictionary(Headers);
               }
            }
         }
         return cached_HeadersDictionary;
      }
   }
   IServiceProvider IPhoton.GetServices()
   {
      return _Services;
   }

   public void AddHeader(string key, Microsoft.Extensions.Primitives.StringValues value)
   {
      (Headers ??= new Dictionary<string, Microsoft.Extensions.Primitives.StringValues>(StringComparer.OrdinalIgnoreCase))[key] = value;
   }

   public bool RemoveHeader(string key)
   {
      return Headers?.Remove(key) ?? false;
   }

   public bool TryGetHeaderOrDefault(string key, out Microsoft.Extensions.Primitives.StringValues value)
   {
      if (Headers is not null)
      {
         return Headers.TryGetValue(key, out value);
      }

      value = default;
      return false;
   }

   /// <summary>
   /// Returns an empty header dictionary to the pool so it is not serialized. The cached wrapper is
   /// cleared with it.
   /// </summary>
   public virtual void Trim()
   {
      if (Headers is not null && Headers.Count == 0)
      {
         if (doNotRecycle_Headers is false)
         {
            CaseInsensitiveStringValueRecyclableDictionaryFormatter.Recycle(Headers);
         }
         Headers = null;
         // The cached wrapper must be cleared as well, or it would still refer to the dictionary
         // that was just recycled.
         cached_HeadersDictionary = null;
      }
   }
   public virtual void Reset()
   {
      if (doNotRecycle_Headers is false)
      {
         CaseInsensitiveStringValueRecyclableDictionaryFormatter.Recycle(Headers);
      }
      doNotRecycle_Headers = false;
      PhotonId = default;
      ParentPhotonIdNonce = default;
      RayFlags = default;
      PhotonFlags = default;
      Headers = null;

      // Cleared along with Headers so the next IPhoton.Headers read builds a wrapper over fresh
      // headers.
      cached_HeadersDictionary = null;
      _Services = null;
   }
}
