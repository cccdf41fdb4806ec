/*
 * Serves files to an IFileProvider consumer from two name-keyed maps, and defines the model used
 * to deserialize a static web assets manifest. GetFileInfo looks in memoryFiles first and serves
 * that text as UTF-8 bytes, then looks in files, which maps a name to a path on disk, and returns
 * null when neither map has the key. Directory listings are always empty. For the manifest,
 * OSBasedCaseConverter reads each Children object and folds together keys that the platform treats
 * as the same path, merging their pattern arrays and sub-trees.
 */
using System;
using System.Collections;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.FileProviders;
using Microsoft.Extensions.FileProviders.Physical;
using Microsoft.Extensions.Primitives;
using Welbelio;
using System.ComponentModel;
using System.Text;

namespace Welbelio.Glow.Reactor.Debugger
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class ExtraFileProvider : IFileProvider
    {
        /// <summary>
        /// Maps a requested subpath to a physical file path; lookups ignore case under
        /// invariant-culture rules, so "Index.html" and "index.HTML" hit the same entry.
        /// </summary>
        public Dictionary<string, string> files = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
        /// <summary>
        /// Maps a subpath to file text held in memory; an entry here hides a same-named entry in
        /// files.
        /// </summary>
        public Dictionary<string, string> memoryFiles = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);

        public IDirectoryContents GetDirectoryContents(string subpath)
        {
            return new NoDir();
        }

        public IFileInfo GetFileInfo(string subpath)
        {
            // The is-string pattern matches only a non-null string, so any other result falls
            // through to the physical map; the served name is the last path segment, e.g.
            // "css/site.css" gives "site.css".
            if (memoryFiles.TryGetOrDefault(subpath) is string mem)
                return new fileFromString(Path.GetFileName(subpath), mem, null);

            if (files.TryGetOrDefault(subpath) is string mappedFile)
                return new PhysicalFileInfo(new FileInfo(mappedFile));

            // An unknown subpath yields null; FileSync checks for null before reading Exists.
            return default;

        }

        public IChangeToken Watch(string filter)
        {
            throw new NotImplementedException();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class NoDir : IDirectoryContents
        {
            bool IDirectoryContents.Exists => false;

            IEnumerator<IFileInfo> IEnumerable<IFileInfo>.GetEnumerator()
            {
                return Array.Empty<IFileInfo>().AsEnumerable()
                .GetEnumerator();
            }

            IEnumerator IEnumerable.GetEnumerator() => Array.Empty<IFileInfo>().GetEnumerator();
        }

        [EditorBrowsable(EditorBrowsableState.Never)]
        private sealed class fileFromString : IFileInfo
        {
            public bool Exists => true;

            public bool IsDirectory => false;

            /// <summary>
            /// Reports the current UTC time on every read, so two reads of the same entry give
            /// different values.
            /// </summary>
            public DateTimeOffset LastModified => DateTimeOffset.UtcNow;

            /// <summary>
            /// Length is the UTF-8 byte count, not the character count: the one-character string
            /// "é" gives 2.
            /// </summary>
            public long Length => Content.Length;

            public string Name { get; init; }
            public string PhysicalPath { get; init; }

            /// <summary>
            /// Encoded once in the constructor; each CreateReadStream wraps this same array in a
            /// new MemoryStream.
            /// </summary>
            public readonly byte[] Content;

            public Stream CreateReadStream()
            {
                return new MemoryStream(Content);
            }

            public fileFromString(string name, string content, string? filepath)
            {
                this.Name = name;
                Content = Encoding.UTF8.GetBytes(content);
                // GetFileInfo passes null here, so in-memory entries have no PhysicalPath.
                PhysicalPath = filepath;
            }
        }

    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StaticWebAssetsManifest
    {
        public StaticWebAssetNode Root { get; set; }
        public string[] ContentRoots { get; set; } = Array.Empty<string>();
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StaticWebAssetNode
    {
        [System.Text.Json.Serialization.JsonPropertyName("Asset")]
        public StaticWebAssetMatch Asset { get; set; }

        /// <summary>
        /// Read through OSBasedCaseConverter, so the resulting dictionary uses the platform's path
        /// comparer instead of the default ordinal one.
        /// </summary>
        [System.Text.Json.Serialization.JsonConverter(typeof(OSBasedCaseConverter))]
        public Dictionary<string, StaticWebAssetNode> Children { get; set; }

        public StaticWebAssetPattern[] Patterns { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StaticWebAssetMatch
    {
        [System.Text.Json.Serialization.JsonPropertyName("ContentRootIndex")]
        public int ContentRoot { get; set; }
        [System.Text.Json.Serialization.JsonPropertyName("SubPath")]
        public string SubPath { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class StaticWebAssetPattern
    {
        [System.Text.Json.Serialization.JsonPropertyName("ContentRootIndex")]
        public int ContentRoot { get; set; }
        public int Depth { get; set; }
        public string Pattern { get; set; }
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    internal sealed class OSBasedCaseConverter : System.Text.Json.Serialization.JsonConverter<Dictionary<string, StaticWebAssetNode>>
    {
        /// <summary>
        /// On Windows the keys "wwwroot" and "WWWROOT" collapse into one entry; on other systems
        /// they stay separate.
        /// </summary>
        internal static readonly StringComparer PathComparer = OperatingSystem.IsWindows() ? StringComparer.OrdinalIgnoreCase : StringComparer.Ordinal;

        public override Dictionary<string, StaticWebAssetNode> Read(ref System.Text.Json.Utf8JsonReader reader, Type typeToConvert, System.Text.Json.JsonSerializerOptions options)
        {
            // Deserialized without the caller's options, but the converter attribute on Children
            // still applies, so every nested level is built by this same method.
            var children = System.Text.Json.JsonSerializer.Deserialize<IDictionary<string, StaticWebAssetNode>>(ref reader)
                    ?? null;

            void MergeChildren(IDictionary<string, StaticWebAssetNode> newChildren, IDictionary<string, StaticWebAssetNode> existing)
            {
                foreach (var (childSegment, childNode) in newChildren)
                {
                    if (!existing.TryGetValue(childSegment, out var existingChildNode))
                    {
                        existing.Add(childSegment, childNode);
                        continue;
                    }
                    // Pattern arrays are concatenated with the existing ones first: lengths 2 and
                    // 1 give a 3-element array with the new pattern at index 2. An empty new array
                    // leaves the existing one untouched.
                    if (childNode.Patterns != null)
                    {
                        if (existingChildNode.Patterns == null)
                        {
                            existingChildNode.Patterns = childNode.Patterns;
                        }
                        else if (childNode.Patterns.Length > 0)
                        {
                            var newArray = new StaticWebAssetPattern[existingChildNode.Patterns.Length + childNode.Patterns.Length];
                            existingChildNode.Patterns.CopyTo(newArray, 0);
                            childNode.Patterns.CopyTo(newArray, existingChildNode.Patterns.Length);
                            existingChildNode.Patterns = newArray;
                        }
                    }
                    // Child trees merge recursively, so case-folded duplicates deeper down combine
                    // the same way; a null existing tree simply adopts the new one.
                    if (childNode.Children != null)
                    {
                        if (existingChildNode.Children == null)
                        {
                            existingChildNode.Children = childNode.Children;
                        }
                        else if (childNode.Children.Count > 0)
                        {
                            MergeChildren(childNode.Children, existingChildNode.Children);
                        }
                    }
                }
            }

            // Entries reach the result only through MergeChildren, which is how PathComparer comes
            // to govern the top-level keys.
            var result = new Dictionary<string, StaticWebAssetNode>(PathComparer);
            MergeChildren(children, result);

            return result;
        }

        public override void Write(System.Text.Json.Utf8JsonWriter writer, Dictionary<string, StaticWebAssetNode> value, System.Text.Json.JsonSerializerOptions options)
        {
            throw new NotSupportedException();
        }
    }
}
