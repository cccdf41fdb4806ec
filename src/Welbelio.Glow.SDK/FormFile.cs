/*
 * Represents an uploaded form file whose content is held either as an in-memory byte array or as
 * stream information resolved through a static callback. Reading prefers the byte array.
 * Stream-backed content is opened through s_OpenStreamCB, and both content fields are then
 * cleared, so that content can be read only once.
 */
using MessagePack;
using MessagePack.Formatters;

using Welbelio.Glow.SDK.Photons;

using System.Text.Json.Serialization;

namespace Welbelio.Glow.SDK;

[SafeType]
[Serializable]
[MessagePackObject]
[HideApiDocumentation]
public sealed class FormFile : IFormFile
{
   [Key(0)][MessagePackFormatter(typeof(StringInterningFormatter))] public string? ContentType { get; set; }
   [Key(1)][MessagePackFormatter(typeof(StringInterningFormatter))] public string? ContentDisposition { get; set; }
   [Key(2)] public Dictionary<string, Microsoft.Extensions.Primitives.StringValues>? Headers { get; set; }
   /// <summary>
   /// Each access creates a new HeadersDictionary around Headers.
   /// </summary>
   [JsonIgnore][IgnoreMember] IHeaderDictionary IFormFile.Headers { get => new HeadersDictionary(Headers!); }
   [Key(3)] public long Length { get; set; }
   [Key(4)][MessagePackFormatter(typeof(StringInterningFormatter))] public string? Name { get; set; }
   [Key(5)][MessagePackFormatter(typeof(StringInterningFormatter))] public string? FileName { get; set; }
   [Key(6)] public byte[]? FileData { get; set; }
   [Key(7)] public StreamInfo? FileDataStreamInfo { get; set; }

   /// <summary>
   /// Until the hook is replaced, it yields Stream.Null, so stream-backed files read as empty.
   /// </summary>
   internal static Func<StreamInfo, Task<Stream>> s_OpenStreamCB = p => Task.FromResult(Stream.Null);

   public async Task CopyToAsync(Stream target, CancellationToken cancellationToken = default)
   {
      if (FileData is not null)
      {
         await target.WriteAsync(FileData);
      }
      else if (FileDataStreamInfo is not null)
      {
         // The fields are cleared before copying, so a second call writes nothing, as does a call
         // after a copy that failed.
         using (var source = await (s_OpenStreamCB?.Invoke(FileDataStreamInfo) ?? Task.FromResult(Stream.Null)))
         {
            FileData = null;
            FileDataStreamInfo = null;

            await source.CopyToAsync(target, 81920, cancellationToken);
         }
      }
   }

   public async Task<Stream> GetReaderAsync()
   {
      if (FileData is not null)
      {
         return new MemoryStream(FileData);
      }
      else if (FileDataStreamInfo is not null)
      {
         var source = await (s_OpenStreamCB?.Invoke(FileDataStreamInfo) ?? Task.FromResult(Stream.Null));

         FileData = null;
         FileDataStreamInfo = null;

         // The caller owns the returned stream and must dispose it.
         return source;
      }

      return Stream.Null;
   }
}
