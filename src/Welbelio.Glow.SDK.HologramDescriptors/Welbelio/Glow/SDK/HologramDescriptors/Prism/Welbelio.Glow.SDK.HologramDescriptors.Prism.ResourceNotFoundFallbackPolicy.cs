using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism
{
    /// <summary>
    /// Either a file or a bare status code can be the fallback response; the doc comments below
    /// define which one wins.
    /// </summary>
    [MessagePackObject(false)]
    public class ResourceNotFoundFallbackPolicy
    {
        /// <summary>
        /// Path to an response file.
        /// If FilePath has a value, it will be served with the HTTP status code specified in ResponseCode.
        /// </summary>
        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("FilePath")]
        public string? FilePath { get; set; }

        /// <summary>
        /// The http status code.
        /// Status code will be served if used without a FilePath and no FilePath is specified.
        /// This is an alternative way to return a fallback response.
        /// </summary>
        [Key("ResponseCode")]
        public HttpStatusCode? ResponseCode { get; set; }

        /// <summary>
        /// Http CacheControl directive
        /// </summary>
        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("CacheControl")]
        public string? CacheControl { get; set; }
    }
}
