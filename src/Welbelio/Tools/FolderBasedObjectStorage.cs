/*
 * Keeps byte arrays or serialized objects as one file per key inside a single folder. Every
 * key-based method first cleans the key with keyFixer and then joins it to BasePath, so reads,
 * writes, existence checks and deletes address the same file for the same cleaned key. UseJson is
 * fixed at construction and chooses JSON or MessagePack both for writing objects and for reading
 * them back. Writing null removes the file instead of storing anything. The bulk readers ignore
 * keys and load every top-level file in the folder.
 */
using System;
using System.Collections.Frozen;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace Welbelio.Tools;

[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
public sealed class FolderBasedObjectStorage
{

    /// <summary>
    /// Read-only, frozen set of all allowed key characters (alphanumeric + underscore).
    /// </summary>
    public static readonly FrozenSet<char> AllowedCharacters = new HashSet<char>(
        Extensions.AlphaNumeric.Concat(new[] { '_' })
    ).ToFrozenSet();

	public string BasePath { get; private set; }
	public bool UseJson { get; private set; }

	public FolderBasedObjectStorage(string basePath, bool useJson = false)
	{
		BasePath = EnvironmentEx.FixDirectorySeparator(basePath);
		UseJson = useJson;
		// A failure to create the folder is swallowed here, so a bad path only shows up on the
		// first file access.
		try
		{
			if (!Directory.Exists(BasePath))
			{
				Directory.CreateDirectory(BasePath);
			}
		}
		catch
		{
		}
	}

    /// <summary>
    /// Filters a candidate short key to ensure it only contains allowed characters
    /// (A–Z, a–z, 0–9, or '_'), is at most 1024 characters long and is non-empty.  
    /// Throws if the result would be empty.
    /// </summary>
    private string keyFixer(string key)
	{
        // Different raw keys can map to the same file, for example "a-b" and "ab" both become "ab"
        // because '-' is not an allowed character.
        var cleanedKey = key
            ?.FilterCharacterSet(AllowedCharacters)
            ?.Clamp(1024)
            ?.TrimOrNull();

        if (cleanedKey == null)
            throw new ArgumentNullException(nameof(key));

        return cleanedKey;
    }

	public Task<byte[]> ReadAsync(string key)
	{
		key = keyFixer(key);

		var path = EnvironmentEx.PathCombineSafe(BasePath, key);

		// A missing file gives a null result rather than an exception, so callers must check for
		// null.
		if (!File.Exists(path)) return Task.FromResult<byte[]>(null);

		return File.ReadAllBytesAsync(path);
    }

	public async Task<T> ReadObjectAsync<T>(string key)
	{
		key = keyFixer(key);

		var path = EnvironmentEx.PathCombineSafe(BasePath, key);

		// For value types a missing file returns default(T), which cannot be told apart from a
		// stored default value.
		if (!File.Exists(path)) return default(T);

        var data = await File.ReadAllBytesAsync(path);
        if (data == null) return default(T);

		//if we're reading via json, then
        if (UseJson)
		{
			return data.FromJSON<T>();
        }

		//else via msgpack
		return data.FromMsgPack<T>();
    }

	public Task WriteAsync(string key, byte[]? data)
	{
        key = keyFixer(key);

        var path = EnvironmentEx.PathCombineSafe(BasePath, key);

        // Null data means delete, and a failed delete is ignored, so the returned task still
        // completes normally.
        if (data == null)
		{
			if (File.Exists(path))
			{
				try
				{
					File.Delete(path);
				}
				catch
				{

				}
			}
			return Task.CompletedTask;
        }

        return File.WriteAllBytesAsync(path, data);
    }

	public Task WriteObjectAsync<T>(string key, T? obj)
	{
        key = keyFixer(key);

		var path = EnvironmentEx.PathCombineSafe(BasePath, key);

		byte[]? data;
        if (UseJson)
		{
            // A null object leaves data null, which leads to the delete branch below.
            data = obj?.ToJSON2(newLines:true);
        }
		else
		{
			data = obj?.ToMsgPack();
		}    

		if (data == null)
		{
            if (File.Exists(path))
            {
                try
                {
                    File.Delete(path);
                }
                catch
                {

                }
            }
            return Task.CompletedTask;
        }

        return File.WriteAllBytesAsync(path, data);
    }

	/// <summary>
	/// Despite its name, this check runs synchronously.
	/// </summary>
	public bool ExistsAsync(string key)
	{
        key = keyFixer(key);

        var path = EnvironmentEx.PathCombineSafe(BasePath, key);

        return File.Exists(path);
    }

	public bool Delete(string key)
	{
        key = keyFixer(key);

        var path = EnvironmentEx.PathCombineSafe(BasePath, key);

        // An absent file counts as success, so false is only returned when File.Delete throws.
        if (!File.Exists(path)) return true;
        try
        {
            File.Delete(path);
            return true;
        }
        catch
        {
            return false;
        }
    }

	public async Task<List<byte[]>> ReadAllAsync()
	{
		var paths = Directory.GetFiles(BasePath, "*", SearchOption.TopDirectoryOnly);
		var data = new List<byte[]>();
		foreach (var path in paths)
		{
			var d = await File.ReadAllBytesAsync(path);
			// Empty files are skipped, so the list can be shorter than the file count, and its
			// order follows whatever Directory.GetFiles returns.
			if (d.Length > 0) data.Add(d);
		}
		return data;
    }

    public async Task<List<T>> ReadAllObjectsAsync<T>()
    {
        var paths = await ReadAllAsync();
        var data = new List<T>();
        foreach (var d in paths)
        {
            T t;
            if (UseJson)
            {
				t = d.FromJSON<T>();
            }
			else
			{
                t = d.FromMsgPack<T>();
            }
			
            // Null results are dropped, but for non-nullable value types this check never filters
            // anything.
            if (t != null)
                data.Add(t);
        }
        return data;
    }
}
