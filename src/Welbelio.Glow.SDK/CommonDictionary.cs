/*
 * Adapts a Dictionary of string to StringValues to the IDictionary interface by forwarding each
 * operation to the wrapped dictionary. Every member tolerates a null target: reads behave as if it
 * were empty, and writes are dropped. Add weak-interns the key before storing it, while the
 * indexer setter stores the key as given. ToString renders the contents as an escaped query
 * string.
 */
using Microsoft.Extensions.Primitives;

using System.Collections;

namespace Welbelio.Glow.SDK;

[HideApiDocumentation]
internal class CommonDictionary(Dictionary<string, StringValues> target) : IDictionary<string, StringValues>
{
   public readonly Dictionary<string, StringValues> target = target;

   /// <summary>
   /// Reading a missing key returns StringValues.Empty instead of throwing, unlike the wrapped
   /// Dictionary's own indexer.
   /// </summary>
   public StringValues this[string Key]
   {
      get { return GetValue(Key); }
      set { SetValue(Key, value); }
   }

   public int Count { get { return target?.Count ?? 0; } }
   public ICollection<string> Keys { get { return target?.Keys ?? emptyCollection<string>.Empty; } }
   public ICollection<StringValues> Values { get { return target?.Values ?? emptyCollection<StringValues>.Empty; } }

   public bool IsReadOnly => false;

   public StringValues GetValue(string Key)
   {
      if (TryGetValue(Key, out var downloadName))
      {
         return downloadName;
      }

      return StringValues.Empty;
   }

   public bool TryGetValue(string Key, out StringValues Value)
   {
      Value = StringValues.Empty;

      if (target is null || target.TryGetValue(Key, out var content) == false)
      {
         return false;
      }

      Value = content;

      return true;
   }

   public void SetValue(string Key, StringValues Value)
   {
      if (target is not null)
      {
         target[Key] = Value;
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

   public void Add(string key, StringValues value)
   {
      // Dictionary.Add throws on a key that is already present, so use the indexer to replace a
      // value.
      target?.Add(Helpers.WeakInternSafe(key), value);
   }

   public void Add(KeyValuePair<string, StringValues> item)
   {
      target?.Add(Helpers.WeakInternSafe(item.Key), item.Value);
   }

   public bool Contains(KeyValuePair<string, StringValues> item)
   {
      // Only the key is compared, so an entry with a different value still counts as contained;
      // Remove of a pair likewise removes by key alone.
      return target?.ContainsKey(item.Key) ?? false;
   }

   public void CopyTo(KeyValuePair<string, StringValues>[] array, int arrayIndex)
   {
      if (target is not null)
      {
         foreach (var kvp in target)
         {
            // The caller must leave room for Count entries from arrayIndex onward, or the array
            // write throws past the end.
            array[arrayIndex] = new KeyValuePair<string, StringValues>(kvp.Key, kvp.Value);
            arrayIndex++;
         }
      }
   }

   public bool Remove(KeyValuePair<string, StringValues> item)
   {
      return target?.Remove(item.Key) ?? false;
   }

   public IEnumerator<KeyValuePair<string, StringValues>> GetEnumerator()
   {
      if (target is not null)
      {
         foreach (var kvp in target)
            yield return new KeyValuePair<string, StringValues>(kvp.Key, kvp.Value);
      }
   }

   IEnumerator IEnumerable.GetEnumerator()
   {
      if (target is not null)
      {
         foreach (var kvp in target)
            yield return new KeyValuePair<string, StringValues>(kvp.Key, kvp.Value);
      }
   }

   public override string ToString()
   {
      // Each key and value is percent-encoded and pairs are joined with &. Multiple values become
      // one comma-joined string, so key "a b" with values "1" and "2" gives a%20b=1%2C2.
      if (target is not null)
         return string.Join("&", target.Select(kv => Uri.EscapeDataString(kv.Key ?? string.Empty) + "=" + Uri.EscapeDataString(kv.Value.ToString() ?? string.Empty)));
      else return string.Empty;
   }
}
