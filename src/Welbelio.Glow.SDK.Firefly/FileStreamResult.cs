using Microsoft.Extensions.Primitives;
using System;
using System.Collections.Generic;
using System.IO;

namespace Welbelio.Glow.SDK.Firefly
{
    /// <summary>Represents an <see cref="StreamWithMetadata"/> that when executed will write a file as the response.</summary>
    public class FileStreamResult : StreamWithMetadata
    {
        /// <summary>
        /// Null when the instance was built from a stream; then the lazy Stream getter is not used
        /// because the base stream is supplied.
        /// </summary>
        public string FilePath { get; }
        private Stream? fs;

        /// <summary>
        /// The file is opened only on first access and the same stream is reused afterwards; shared
        /// read lets other readers open the file meanwhile.
        /// </summary>
        public override Stream Stream => FilePath == null ? base.Stream : (fs ??= new FileStream(FilePath, FileMode.Open, FileAccess.Read, FileShare.Read));

        //---

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/>.</summary>
        /// <param name="filePath">The path to the file.</param>
        public FileStreamResult(string filePath)
            : this(filePath, MimeTypes.GetMimeType(filePath, "application/octet-stream"), null) { }

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/>.</summary>
        /// <param name="filePath">The path to the file.</param>
        /// <param name="contentType">The content type (MIME type).</param>
        public FileStreamResult(string filePath, string contentType)
            : this(filePath, contentType, null) { }

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/>.</summary>
        /// <param name="filePath">The path to the file.</param>
        /// <param name="contentType">The content type (MIME type).</param>
        /// <param name="fileName">The file name.</param>
        public FileStreamResult(string filePath, string contentType, string? fileName)
            : base(Stream.Null, contentType, fileName)
        {
            // Assigned before the checks, and the base receives Stream.Null so the real content
            // comes from the lazy Stream override.
            this.FilePath = filePath;

            // Whitespace-only paths are treated as missing, like null.
            if (string.IsNullOrWhiteSpace(filePath))
                throw new ArgumentNullException(nameof(filePath));

            // Existence is checked only here; a file deleted before the stream is first read fails
            // at open time instead.
            if (!File.Exists(filePath))
                throw PhotonException.NotFound;
        }

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/>.</summary>
        /// <param name="fileStream">The <see cref="Stream"/> holding th file.</param>
        public FileStreamResult(Stream fileStream)
            : this(fileStream, null, null) { }

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/>.</summary>
        /// <param name="fileStream">The <see cref="Stream"/> holding th file.</param>
        /// <param name="contentType">The content type (MIME type).</param>
        public FileStreamResult(Stream fileStream, string contentType)
            : this(fileStream, contentType, null) { }

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/>.</summary>
        /// <param name="fileStream">The <see cref="Stream"/> holding th file.</param>
        /// <param name="contentType">The content type (MIME type).</param>
        /// <param name="fileName">The file name.</param>
        public FileStreamResult(Stream fileStream, string? contentType, string? fileName)
            : base(fileStream, contentType, fileName) { }

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/> using specified file path, with automatic content type calculation.</summary>
        /// <param name="FilePath">The path to the file to use for response.</param>
        public static explicit operator FileStreamResult(string FilePath)
            => new(FilePath);

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/> using a content tuple (file path, content type).</summary>
        /// <param name="tuple">A <see cref="ValueTuple{string,string}"/> containing the <paramref name="filePath"/>, and <paramref name="contentType"/>.</param>
        public static explicit operator FileStreamResult((string filePath, string contentType) tuple)
            => new(tuple.filePath, tuple.contentType);

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/> using a content tuple (file path, content type, file name).</summary>
        /// <param name="tuple">A <see cref="ValueTuple{string,string,string}"/> containing the <paramref name="filePath"/>, <paramref name="contentType"/> and <paramref name="fileName"/>.</param>
        public static explicit operator FileStreamResult((string filePath, string contentType, string fileName) tuple)
            => new(tuple.filePath, tuple.contentType, tuple.fileName);

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/> using specified file path, with automatic content type calculation.</summary>
        /// <param name="Stream">The <see cref="Stream"/> to use for response.</param>
        public static explicit operator FileStreamResult(Stream Stream)
            => new(Stream, null);

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/> using a content tuple (file path, content type).</summary>
        /// <param name="tuple">A <see cref="ValueTuple{Stream,string}"/> containing the <paramref name="stream"/>, and <paramref name="contentType"/>.</param>
        public static explicit operator FileStreamResult((Stream stream, string contentType) tuple)
            => new(tuple.stream, tuple.contentType);

        /// <summary>Initializes a new instance of the <see cref="FileStreamResult"/> using a content tuple (file path, content type, file name).</summary>
        /// <param name="tuple">A <see cref="ValueTuple{Stream,string,string}"/> containing the <paramref name="stream"/>, <paramref name="contentType"/> and <paramref name="fileName"/>.</param>
        public static explicit operator FileStreamResult((Stream stream, string contentType, string fileName) tuple)
            => new(tuple.stream, tuple.contentType, tuple.fileName);

        /// <summary>Sets the file's name.</summary>
        /// <param name="fileName">The file name.</param>
        /// <returns>Self reference.</returns>
        public new FileStreamResult WithFileName(string? fileName)
        {
            // Unlike the buffer-based result, a null name removes the disposition header entirely.
            if(fileName == null)
                Headers.Remove("Content-Disposition");
            else
            {
                string str = "attachment";

                // An empty or whitespace name keeps a bare "attachment" disposition; other names
                // are trimmed before quoting.
                if (!string.IsNullOrWhiteSpace(fileName))
                    str += $"; filename=\"{fileName.Trim()}\"";

                // Assignment replaces any earlier value, so repeated calls do not add duplicate
                // headers.
                Headers["Content-Disposition"] = str;
            }
            return this;
        }
    }

}
