/*
 * Exposes a Dictionary of string to Cookie as both ICookieDictionary and IDictionary of string to
 * ICookie, forwarding every call to it. A null target reads as empty and ignores writes. Writes
 * accept only the concrete Cookie type. Any other ICookie value, null included, is dropped without
 * error, so the wrapped dictionary holds only Cookie instances.
 */
using System.Collections;

namespace Welbelio.Glow.SDK;

[HideApiDocumentation]
internal class CookieDictionary(Dictionary<string, Cookie> target) : ICookieDictionary, IDictionary<string, ICookie>
{
   public readonly Dictionary<string, Cookie> target = target;

   /// <summary>
   /// A missing key reads as null, because GetCookie is called with no Default.
   /// </summary>
   public ICookie this[string Key]
   {
      get { return GetCookie(Key); }
      set { SetCookie(Key, value); }
   }

   public int Count { get { return target?.Count ?? 0; } }
   public ICollection<string> Keys { get { return target?.Keys ?? emptyCollection<string>.Empty; } }
   /// <summary>
   /// A new list is built on each access, so changes to it do not reach the wrapped dictionary.
   /// </summary>
   public ICollection<ICookie> Values { get { return target?.Values.OfType<ICookie>().ToList() ?? emptyCollection<ICookie>.Empty; } }

   public bool IsReadOnly => false;

   public ICookie? GetCookie(string Key, ICookie? Default = null)
   {
      if (TryGetValue(Key, out var downloadName))
      {
         return downloadName;
      }

      return Default;
   }

   public bool TryGetValue(string Key, out ICookie? Value)
   {
      Value = null;

      if (target is null || target.TryGetValue(Key, out var cookie) == false)
      {
         return false;
      }

      Value = cookie;

      return true;
   }

   public void SetCookie(string Key, ICookie Value)
   {
      if (Value is not Cookie cookie)
      {
         return;
      }

      if (target is not null)
      {
         target[Key] = cookie;
      }
   }

   public bool ContainsKey(string Key)
   {
      return target?.ContainsKey(Key) ?? false;
   }

   public bool Remove(string Key)
   {
      return target?.Remove(Key) ?? false;
   }

   public void Clear()
   {
      target?.Clear();
   }

   public void Add(string key, ICookie value)
   {
      if (value is not Cookie cookie)
      {
         return;
      }

      // Dictionary.Add throws if the key already exists; SetCookie or the indexer replaces the
      // entry instead.
      target?.Add(key, cookie);
   }

   public void Add(KeyValuePair<string, ICookie> item)
   {
      if (item.Value is not Cookie cookie)
      {
         return;
      }

      target?.Add(item.Key, cookie);
   }

   public bool Contains(KeyValuePair<string, ICookie> item)
   {
      // Matches on the key only and ignores the cookie in the pair; Remove of a pair also removes
      // by key.
      return target?.ContainsKey(item.Key) ?? false;
   }

   public void CopyTo(KeyValuePair<string, ICookie>[] array, int arrayIndex)
   {
      if (target is not null)
      {
         foreach (var kvp in target)
         {
            // The array needs room for Count entries starting at arrayIndex.
            array[arrayIndex] = new KeyValuePair<string, ICookie>(kvp.Key, kvp.Value);
            arrayIndex++;
         }
      }
   }

   public bool Remove(KeyValuePair<string, ICookie> item)
   {
      return target?.Remove(item.Key) ?? false;
   }

   public IEnumerator<KeyValuePair<string, ICookie>> GetEnumerator()
   {
      if (target is not null)
      {
         foreach (var kvp in target)
         {
            yield return new KeyValuePair<string, ICookie>(kvp.Key, kvp.Value);
         }
      }
   }

   IEnumerator IEnumerable.GetEnumerator()
   {
      if (target is not null)
      {
         foreach (var kvp in target)
         {
            yield return new KeyValuePair<string, ICookie>(kvp.Key, kvp.Value);
         }
      }
   }
}
