using Microsoft.AspNetCore.StaticFiles;

namespace Welbelio.Glow.SDK;

/// <summary>
/// Content type of a file from its extension.
/// </summary>
public static class MimeTypes
{
    private static readonly FileExtensionContentTypeProvider provider = new();

    /// <summary>
    /// The extension is looked up in contentTypes first (with or without its dot), then in the
    /// standard table; an unknown extension gives defaultMimeType.
    /// </summary>
    public static string GetMimeType(string path, string defaultMimeType, IReadOnlyDictionary<string, string>? contentTypes = null)
    {
        var ext = Path.GetExtension(path);
        if (contentTypes is not null && !string.IsNullOrEmpty(ext))
        {
            if (contentTypes.TryGetValue(ext, out var ct) || contentTypes.TryGetValue(ext.TrimStart('.'), out ct))
                return ct;
        }

        return provider.TryGetContentType(path, out var contentType) ? contentType : defaultMimeType;
    }
}
