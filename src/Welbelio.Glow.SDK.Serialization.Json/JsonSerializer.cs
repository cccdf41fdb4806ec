/*
 * Adapts System.Text.Json to IJsonSerializer. Every method first checks for null input or empty
 * bytes and returns null or default without calling the library. Otherwise it forwards to
 * System.Text.Json with the per-call settings when they are a JsonSerializerOptions, and with the
 * instance's options when they are not. The parameterless constructor takes one of eight shared,
 * preconfigured options from a static cache, picked by a three-bit index built from HtmlEscape,
 * Indented and IgnoreNull.
 */
using System;
using System.Buffers;
using System.IO;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Options;

namespace Welbelio.Glow.SDK.Serialization.Json
{
	[HideApiDocumentation]
	public sealed class JsonSerializer : IJsonSerializer
    {
        /// <summary>
        /// Every options instance built by ConfigureOptions gets this depth, so input nested deeper
        /// than 32 objects or arrays fails to read.
        /// </summary>
        public const int DefaultMaxDepth = 32; // Default max depth value in .net is 64

        /// <summary>
        /// GetOptions(false, false, true) gives index 1, so every default-constructed serializer
        /// shares the same cached_Options[1] instance, and any change to it reaches all of them.
        /// </summary>
        public JsonSerializer()
            : this(Options.Create(GetOptions(false, false, true)))
        {
        }

        public JsonSerializer(IOptions<JsonSerializerOptions> options)
        {
            _options = options.Value;
        }

        /// <summary>
        /// Set once in the constructor and used whenever a call passes no usable settings.
        /// </summary>
        private JsonSerializerOptions _options;

        /// <summary>
        /// Does no type check, so it answers true for any value, null included.
        /// </summary>
        public bool CanSerialize(object obj)
        {
            return true;
        }

        public byte[] Serialize(object obj)
        {
            // A null object gives a null array rather than the bytes of the JSON literal null.
            return obj is not null ? System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(obj, _options) : null;
        }

        public byte[] Serialize(object obj, object settings)
        {
            // Settings of any other type, or null, fall back to _options without an error.
            return obj is not null ? System.Text.Json.JsonSerializer.SerializeToUtf8Bytes(obj, (settings as JsonSerializerOptions) ?? _options) : null;
        }


        public string SerializeToString(object obj)
        {
            return obj is not null ? System.Text.Json.JsonSerializer.Serialize(obj, _options) : null;
        }

        public string SerializeToString(object obj, object settings)
        {
            return obj is not null ? System.Text.Json.JsonSerializer.Serialize(obj, (settings as JsonSerializerOptions) ?? _options) : null;
        }


        /// <summary>
        /// Null output or null obj returns without writing anything. Passing obj.GetType() writes
        /// the properties of the runtime type rather than those of object.
        /// </summary>
        public async Task SerializeAsync(Stream output, object obj, bool leaveStreamOpen = false, CancellationToken cancellationToken = default)
        {
            if (output is null) return;
            if (obj is null) return;

            // When leaveStreamOpen is false, the using block disposes the stream after the write,
            // and also when the write throws.
            if (!leaveStreamOpen)
                using (output)
                    await System.Text.Json.JsonSerializer.SerializeAsync(output, obj, obj.GetType(), _options, cancellationToken);
            else
                await System.Text.Json.JsonSerializer.SerializeAsync(output, obj, obj.GetType(), _options, cancellationToken);
        }

        public async Task SerializeAsync(Stream output, object obj, object settings, bool leaveStreamOpen = false, CancellationToken cancellationToken = default)
        {
            if (output is null) return;
            if (obj is null) return;

            if (!leaveStreamOpen)
                using (output)
                    await System.Text.Json.JsonSerializer.SerializeAsync(output, obj, obj.GetType(), (settings as JsonSerializerOptions) ?? _options, cancellationToken);
            else
                await System.Text.Json.JsonSerializer.SerializeAsync(output, obj, obj.GetType(), (settings as JsonSerializerOptions) ?? _options, cancellationToken);
        }



        public object Deserialize(string input)
        {
            // With typeof(object) as the target, System.Text.Json returns a JsonElement rather
            // than a typed object.
            return input is not null ? System.Text.Json.JsonSerializer.Deserialize(input, typeof(object), _options) : null;
        }

        public object Deserialize(string input, Type type)
        {
            return input is not null ? System.Text.Json.JsonSerializer.Deserialize(input, type, _options) : null;
        }

        public T Deserialize<T>(string input)
        {
            return Deserialize<T>(input, null);
        }

        public T Deserialize<T>(string input, object settings)
        {
            // The single-argument overload passes null here, so it falls through to _options.
            return input is not null ? System.Text.Json.JsonSerializer.Deserialize<T>(input, (settings as JsonSerializerOptions) ?? _options) : default;
        }


        public ValueTask<object> DeserializeAsync(Stream input, CancellationToken cancellationToken = default)
        {
            return DeserializeAsync(input, typeof(object), cancellationToken);
        }

        public ValueTask<object> DeserializeAsync(Stream input, Type type, CancellationToken cancellationToken = default)
        {
            // For a null stream, default is a completed ValueTask whose result is null. These
            // stream overloads take no settings and always use _options.
            return input is not null ? System.Text.Json.JsonSerializer.DeserializeAsync(input, type, _options, cancellationToken) : default;
        }

        public ValueTask<T> DeserializeAsync<T>(Stream input, CancellationToken cancellationToken = default)
        {
            return input is not null ? System.Text.Json.JsonSerializer.DeserializeAsync<T>(input, _options, cancellationToken) : default;
        }



        public object Deserialize(ReadOnlyMemory<byte> input)
        {
            return Deserialize(input, typeof(object), null);
        }

        public object Deserialize(ReadOnlyMemory<byte> input, Type type)
        {
            return Deserialize(input, type, null);
        }

        public object Deserialize(ReadOnlyMemory<byte> input, Type type, object settings)
        {
            // An empty buffer returns null before parsing, where System.Text.Json would throw a
            // JsonException on empty input.
            return !input.IsEmpty ? System.Text.Json.JsonSerializer.Deserialize(input.Span, type, (settings as JsonSerializerOptions) ?? _options) : null;
        }


        public T Deserialize<T>(ReadOnlyMemory<byte> input)
        {
            return Deserialize<T>(input, null);
        }

        public T Deserialize<T>(ReadOnlyMemory<byte> input, object settings)
        {
            return !input.IsEmpty ? System.Text.Json.JsonSerializer.Deserialize<T>(input.Span, (settings as JsonSerializerOptions) ?? _options) : default;
        }



        /// <summary>
        /// Returns a new instance on every call, unlike GetOptions, which hands back a shared
        /// cached one.
        /// </summary>
        public static JsonSerializerOptions CreateOptions(bool HtmlEscape, bool Indented, bool IgnoreNull)
        {
            return ConfigureOptions(new JsonSerializerOptions(), HtmlEscape, Indented, IgnoreNull);
        }

        public static JsonSerializerOptions GetOptions(bool HtmlEscape, bool Indented, bool IgnoreNull)
        {
            // HtmlEscape sets bit 2, Indented bit 1 and IgnoreNull bit 0. For example, true,
            // false, true gives 4 | 0 | 1 = 5, which is cached_Options[5], built as
            // CreateOptions(true, false, true).
            int o = (HtmlEscape ? 1 << 2 : 0) | (Indented ? 1 << 1 : 0) | (IgnoreNull ? 1 << 0 : 0);
            return cached_Options[o];
        }

        public static JsonSerializerOptions ConfigureOptions(JsonSerializerOptions o, bool HtmlEscape, bool Indented, bool IgnoreNull)
        {
            // Changes the passed instance in place and returns that same instance, so callers can
            // chain it or ignore the result.
            o.PropertyNameCaseInsensitive = true;
            o.PropertyNamingPolicy = JsonNamingPolicy.CamelCase;
            // A null key policy writes dictionary keys exactly as they are, while property names
            // still go through camelCase.
            o.DictionaryKeyPolicy = null;

            o.AllowTrailingCommas = true;
            o.ReadCommentHandling = JsonCommentHandling.Skip;

            o.WriteIndented = Indented;
            // This affects writing only: null properties are left out of the output, and reading
            // is unchanged.
            o.DefaultIgnoreCondition = IgnoreNull ? JsonIgnoreCondition.WhenWritingNull : JsonIgnoreCondition.Never;

            // The default encoder escapes HTML-sensitive characters such as <, > and &. The
            // relaxed encoder leaves them as literal characters.
            o.Encoder = HtmlEscape ? System.Text.Encodings.Web.JavaScriptEncoder.Default : System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping;

            // Don't deserialize (public) fields at all (we deliberately use properties to maintain control)
            o.IncludeFields = false;

            // Ensures that floating point values can read/write 'NaN' and several symbol values, also allows reading numbers as strings
            o.NumberHandling = JsonNumberHandling.AllowNamedFloatingPointLiterals | JsonNumberHandling.AllowReadingFromString;

            // Opt-out of reference handling preservation (enabling it produces $id/$values metadata)
            o.ReferenceHandler = null;

            // Limits the depth of objects and arrays
            o.MaxDepth = DefaultMaxDepth;

            return o;
        }

        /// <summary>
        /// The entries must stay in the bit order GetOptions computes, so each position's three
        /// flags match its index in binary.
        /// </summary>
        private static readonly JsonSerializerOptions[] cached_Options = [
            CreateOptions(false, false, false),
            CreateOptions(false, false, true),
            CreateOptions(false, true, false),
            CreateOptions(false, true, true),
            CreateOptions(true, false, false),
            CreateOptions(true, false, true),
            CreateOptions(true, true, false),
            CreateOptions(true, true, true),
        ];
    }
}
