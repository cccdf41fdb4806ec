using System.IO.Compression;

namespace Welbelio.Tools;

[EditorBrowsable(EditorBrowsableState.Never)]
public static partial class FileSystem
{
	/// <summary>
	/// Reads a whole file and returns its content deflate-compressed (the same raw Deflate form as
	/// the files embedded in a packed hologram).
	/// </summary>
	public static async Task<byte[]> ReadCompressed(string filepath, CancellationToken cancellationToken = default)
	{
		await using var src = new FileStream(filepath, FileMode.Open, FileAccess.Read, FileShare.Read, 81920, useAsync: true);
		using var ms = new MemoryStream();
		await using (var deflate = new DeflateStream(ms, CompressionLevel.Optimal, leaveOpen: true))
			await src.CopyToAsync(deflate, cancellationToken).ConfigureAwait(false);
		return ms.ToArray();
	}

	/// <summary>
	/// toFile as a path relative to the folder of fromFile; toFile unchanged when fromFile is blank,
	/// and null when both name the same file.
	/// </summary>
	public static string? GetRelativeFilePath(string? fromFile, string toFile)
	{
		if (string.IsNullOrWhiteSpace(fromFile))
			return toFile;
		var from = Path.GetFullPath(fromFile);
		var to = Path.GetFullPath(toFile);
		if (string.Equals(from, to, StringComparison.Ordinal))
			return null;
		return Path.GetRelativePath(Path.GetDirectoryName(from)!, to);
	}

	/// <summary>The last segment of a directory path ("/a/b/c/" gives "c").</summary>
	public static string GetDirectorySingleName(string path)
		=> Path.GetFileName(Path.TrimEndingDirectorySeparator(path));

	/// <summary>A byte count for people: "512 B", "1.5 KB", "3.2 MB" (powers of 1024).</summary>
	public static string GetHumanReadableSize(long bytes)
	{
		string[] units = { "B", "KB", "MB", "GB", "TB", "PB" };
		double size = bytes;
		int unit = 0;
		while (Math.Abs(size) >= 1024 && unit < units.Length - 1)
		{
			size /= 1024;
			unit++;
		}
		return unit == 0 ? $"{bytes} B" : size.ToString("0.#", System.Globalization.CultureInfo.InvariantCulture) + " " + units[unit];
	}
}
