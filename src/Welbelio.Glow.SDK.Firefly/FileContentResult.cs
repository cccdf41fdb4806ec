using Welbelio.Glow.SDK.Firefly;
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Extensions.Primitives;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>Represents an <see cref="BufferWithMetadata"/> that when executed will write a file as the response.</summary>
    public class FileContentResult : BufferWithMetadata, IHasHeaders
    {
        /// <summary>
        /// The explicit interface member hands out the same dictionary, so headers added through
        /// IHasHeaders and through this property are one set.
        /// </summary>
        IDictionary<string, StringValues> IHasHeaders.Headers => Headers;
        public Dictionary<string,StringValues> Headers { get; } = new Dictionary<string, StringValues>();

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/>.</summary>
        /// <param name="filePath">The path to the file.</param>
        public FileContentResult(string filePath)
            : this(filePath, MimeTypes.GetMimeType(filePath, "application/octet-stream"), null) { }

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/>.</summary>
        /// <param name="filePath">The path to the file.</param>
        /// <param name="contentType">The content type (MIME type).</param>
        public FileContentResult(string filePath, string contentType)
            : this(filePath, contentType, null) { }

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/>.</summary>
        /// <param name="filePath">The path to the file.</param>
        /// <param name="contentType">The content type (MIME type).</param>
        /// <param name="fileName">The file name.</param>
        public FileContentResult(string filePath, string contentType, string? fileName)
            : base(null, contentType) 
        {
            // Whitespace-only paths are rejected as well as null, both reported as a null
            // argument.
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentNullException(nameof(filePath));

            // A missing file fails here with the not-found exception rather than later when the
            // content is read.
            if (!File.Exists(filePath))
                throw PhotonException.NotFound;

            // The whole file is read into memory at construction, so later changes to the file are
            // not reflected and large files cost their full size in memory.
            this.Content = File.ReadAllBytes(filePath);

            // With no file name given, the name is taken from the path; for "/data/report.pdf" the
            // header becomes attachment; filename="report.pdf".
            if (string.IsNullOrEmpty(fileName))
                fileName = Path.GetFileName(filePath);
            // Called after Content is set so the disposition header is present whichever
            // constructor ran.
            this.WithFileName(fileName);
        }

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/>.</summary>
        /// <param name="buffer">The content (buffer) of the file.</param>
        /// <param name="fileName">The file name.</param>
        public FileContentResult(byte[] buffer, string fileName)
            : this(buffer, null, fileName) { }

        /// <summary><para>Initializes a new instance of the <see cref="FileContentResult"/>.</para>
        /// <para>If the <paramref name="contentType"/> value is null, it will be auto-generated based on the file name.</para>
        /// </summary>
        /// <param name="buffer">The content (buffer) of the file.</param>
        /// <param name="contentType">The content type (MIME type).</param>
        /// <param name="fileName">The file name.</param>
        public FileContentResult(byte[] buffer, string? contentType, string fileName)
            : base(buffer, contentType ?? (fileName != null ? MimeTypes.GetMimeType(fileName, "application/octet-stream") : null))
        {
            // A null file name still yields a bare "attachment" disposition.
            this.WithFileName(fileName);
        }

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/> using specified file path, with automatic content type calculation.</summary>
        /// <param name="FilePath">The path to the file to use for response.</param>
        public static explicit operator FileContentResult(string FilePath)
            => new(FilePath);

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/> using a content tuple (file path, content type).</summary>
        /// <param name="tuple">A <see cref="ValueTuple{string,string}"/> containing the <paramref name="filePath"/>, and <paramref name="contentType"/>.</param>
        public static explicit operator FileContentResult((string filePath, string contentType) tuple)
            => new(tuple.filePath, tuple.contentType);

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/> using a content tuple (file path, content type, file name).</summary>
        /// <param name="tuple">A <see cref="ValueTuple{string,string,string}"/> containing the <paramref name="filePath"/>, <paramref name="contentType"/> and <paramref name="fileName"/>.</param>
        public static explicit operator FileContentResult((string filePath, string contentType, string fileName) tuple)
            => new(tuple.filePath, tuple.contentType, tuple.fileName);

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/> using a content tuple (buffer, file name).</summary>
        /// <remarks>The conversion will produce a content with automatic content type detection.</remarks>
        /// <param name="tuple">A <see cref="ValueTuple{byte[],string}"/> containing the <paramref name="buffer"/> and <paramref name="fileName"/>.</param>
        public static implicit operator FileContentResult((byte[] buffer, string fileName) tuple)
            => new(tuple.buffer, null, tuple.fileName);

        /// <summary>Initializes a new instance of the <see cref="FileContentResult"/> using a content tuple.</summary>
        /// <remarks>If the <paramref name="contentType"/> value is null, it will be auto-generated based on the file name.</remarks>
        /// <param name="tuple">A <see cref="ValueTuple{byte[],string}"/> containing the <paramref name="buffer"/> and <paramref name="fileName"/>.</param>
        public static explicit operator FileContentResult((byte[] buffer, string contentType, string fileName) tuple) // Explicit because of ambiquity
            => new(tuple.buffer, tuple.contentType, tuple.fileName);

        /// <summary>Sets the content type for this file. See the <see cref="BufferWithMetadata.ContentType"/> property.</summary>
        /// <param name="contentType">The MIME content type.</param>
        /// <returns>Self reference.</returns>
        public new BufferWithMetadata WithContentType(string? contentType)
        {
            // Hides the base method but still returns the base type, so further chaining loses
            // access to WithFileName.
            ContentType = contentType;
            return this;
        }

        /// <summary>Sets the file's name.</summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Self reference.</returns>
        public FileContentResult WithFileName(string? fileName)
        {
            // The disposition is always "attachment"; a null name only drops the filename part, it
            // never removes the header.
            string str = "attachment";

            if (fileName != null)
                str += $"; filename=\"{fileName}\"";

            // Assignment replaces any earlier disposition, so the last call wins.
            Headers["Content-Disposition"] = str;

            return this;
        }
    }
}
