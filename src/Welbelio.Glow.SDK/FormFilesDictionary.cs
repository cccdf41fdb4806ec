/*
 * Exposes a Dictionary of string to FormFile through IFormFilesDictionary and IDictionary of
 * string to IFormFile by forwarding each call. A null target reads as empty, and writes to it do
 * nothing. Only concrete FormFile values are stored; other IFormFile implementations and null are
 * ignored without error.
 */
using System.Collections;

namespace Welbelio.Glow.SDK;

[HideApiDocumentation]
internal class FormFilesDictionary(Dictionary<string, FormFile> target) : IFormFilesDictionary, IDictionary<string, IFormFile>
{
   public readonly Dictionary<string, FormFile> target = target;

   public IFormFile this[string Key]
   {
      // A missing key gives null, because GetFormFile falls back to its Default of null.
      get { return GetFormFile(Key); }
      set { SetFormFile(Key, value); }
   }

   public int Count { get { return target?.Count ?? 0; } }
   public ICollection<string> Keys { get { return target?.Keys ?? emptyCollection<string>.Empty; } }
   /// <summary>
   /// A new list is created on each access, so changing it does not affect the wrapped dictionary.
   /// </summary>
   public ICollection<IFormFile> Values { get { return target?.Values.OfType<IFormFile>().ToList() ?? emptyCollection<IFormFile>.Empty; } }

   public bool IsReadOnly => false;

   public IFormFile? GetFormFile(string Key, IFormFile? Default = null)
   {
      if (TryGetValue(Key, out var downloadName))
      {
         return downloadName;
      }

      return Default;
   }

   public bool TryGetValue(string Key, out IFormFile? Value)
   {
      Value = null;

      if (target is null || target.TryGetValue(Key, out var formfile) == false)
      {
         return false;
      }

      Value = formfile;

      return true;
   }

   public void SetFormFile(string Key, IFormFile Value)
   {
      if (Value is not FormFile formfile)
      {
         return;
      }

      if (target is not null)
      {
         // Replaces any entry already stored under the key.
         target[Key] = formfile;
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

   public void Add(string key, IFormFile value)
   {
      if (value is not FormFile formFile)
      {
         return;
      }

      // Dictionary.Add throws when the key is already present; use SetFormFile to replace an
      // entry.
      target?.Add(key, formFile);
   }

   public void Add(KeyValuePair<string, IFormFile> item)
   {
      if (item.Value is not FormFile formFile)
      {
         return;
      }

      target?.Add(item.Key, formFile);
   }

   public bool Contains(KeyValuePair<string, IFormFile> item)
   {
      // Only the key is checked and the file in the pair is ignored, as it is by Remove of a pair.
      return target?.ContainsKey(item.Key) ?? false;
   }

   public void CopyTo(KeyValuePair<string, IFormFile>[] array, int arrayIndex)
   {
      if (target is not null)
      {
         foreach (var kvp in target)
         {
            // The array must hold Count entries from arrayIndex on.
            array[arrayIndex] = new KeyValuePair<string, IFormFile>(kvp.Key, kvp.Value);
            arrayIndex++;
         }
      }
   }

   public bool Remove(KeyValuePair<string, IFormFile> item)
   {
      return target?.Remove(item.Key) ?? false;
   }

   public IEnumerator<KeyValuePair<string, IFormFile>> GetEnumerator()
   {
      if (target is not null)
      {
         foreach (var kvp in target)
         {
            // Files are yielded as IFormFile references without copying, so changes made through
            // them affect the stored FormFile objects.
            yield return new KeyValuePair<string, IFormFile>(kvp.Key, kvp.Value);
         }
      }
   }

   IEnumerator IEnumerable.GetEnumerator()
   {
      if (target is not null)
      {
         foreach (var kvp in target)
         {
            yield return new KeyValuePair<string, IFormFile>(kvp.Key, kvp.Value);
         }
      }
   }
}
