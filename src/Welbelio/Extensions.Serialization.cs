using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Text.Json;
using System.Text.Json.Serialization;
using System.Text.Json.Serialization.Metadata;
using System.Threading.Tasks;
using MessagePack;
using MessagePack.Resolvers;

namespace Welbelio;

public static partial class Extensions
{
	#region JSON
	private static readonly JsonSerializerOptions readOptions = new()
	{
		IncludeFields = true,
		PropertyNameCaseInsensitive = true,
		NumberHandling = JsonNumberHandling.AllowReadingFromString,
	};

	private static readonly Type[] noJsonForm = { typeof(System.Reflection.MemberInfo), typeof(IntPtr), typeof(UIntPtr),
		typeof(System.Threading.CancellationToken), typeof(System.Threading.WaitHandle) };

	private static readonly JsonSerializerOptions[] writeOptionsCache = new JsonSerializerOptions[16];

	/// <summary>Write options for the combination of flags (built once per combination).</summary>
	private static JsonSerializerOptions jsonOptions(bool removeNulls, bool removeEmpty, bool indent, bool ignoreDefault)
	{
		int key = (removeNulls ? 1 : 0) | (removeEmpty ? 2 : 0) | (indent ? 4 : 0) | (ignoreDefault ? 8 : 0);
		var o = writeOptionsCache[key];
		if (o is not null) return o;

		o = new JsonSerializerOptions
		{
			IncludeFields = true,
			WriteIndented = indent,
			// Entities loaded with their navigations point back at each other (a space's Owner lists
			// the spaces it owns); a back reference is written as null instead of failing.
			ReferenceHandler = ReferenceHandler.IgnoreCycles,
			DefaultIgnoreCondition = ignoreDefault ? JsonIgnoreCondition.WhenWritingDefault
				: removeNulls ? JsonIgnoreCondition.WhenWritingNull
				: JsonIgnoreCondition.Never,
		};
		// Reflection members and handles have no JSON form (an exception's TargetSite is a MethodBase,
		// a cancelled task's CancellationToken holds a WaitHandle and its IntPtr): left out, so
		// exceptions serialise.
		var resolver = new DefaultJsonTypeInfoResolver
		{
			Modifiers =
			{
				static ti =>
				{
					if (ti.Kind != JsonTypeInfoKind.Object) return;
					foreach (var p in ti.Properties)
						if (Array.Exists(noJsonForm, t => t.IsAssignableFrom(p.PropertyType)))
							p.ShouldSerialize = static (_, _) => false;
				}
			}
		};
		o.TypeInfoResolver = resolver;
		if (removeEmpty)
		{
			resolver.Modifiers.Add(
					static ti =>
					{
						if (ti.Kind != JsonTypeInfoKind.Object) return;
						foreach (var p in ti.Properties)
						{
							if (p.PropertyType == typeof(string))
								p.ShouldSerialize = static (_, v) => v is not string str || str.Length != 0;
							else if (typeof(IEnumerable).IsAssignableFrom(p.PropertyType))
								p.ShouldSerialize = static (_, v) => v is not ICollection c || c.Count != 0;
						}
					});
		}
		return writeOptionsCache[key] = o;
	}

	/// <summary>
	/// JSON text of obj. removeNulls leaves out null members, removeEmpty empty strings and
	/// collections, ignoreDefault every member holding its default value; indent writes one member
	/// a line.
	/// </summary>
	public static string ToJSON(this object? obj, bool removeNulls = false, bool removeEmpty = false, bool indent = false, bool ignoreDefault = false)
		=> JsonSerializer.Serialize(obj, obj?.GetType() ?? typeof(object), jsonOptions(removeNulls, removeEmpty, indent, ignoreDefault));

	/// <summary>JSON text of obj, written as its run-time type.</summary>
	public static string ToJSONUnsafe(this object? obj) => ToJSON(obj);

	/// <summary>Parses json; with throwOnError false, text that is not valid JSON for T gives default.</summary>
	public static T? FromJSON<T>(this string json, bool throwOnError = true)
	{
		if (string.IsNullOrWhiteSpace(json)) return default;
		try
		{
			return JsonSerializer.Deserialize<T>(json, readOptions);
		}
		catch (JsonException) when (!throwOnError)
		{
			return default;
		}
	}

	/// <summary>Untyped parse: a JsonElement (null for empty text).</summary>
	public static object? FromJSON(this string json)
		=> string.IsNullOrWhiteSpace(json) ? null : JsonSerializer.Deserialize<JsonElement>(json, readOptions);

	/// <summary>Untyped parse; with throwOnError false, text that is not valid JSON gives null.</summary>
	public static object? FromJSON(this string json, bool throwOnError)
	{
		try
		{
			return FromJSON(json);
		}
		catch (JsonException) when (!throwOnError)
		{
			return null;
		}
	}

	public static object? FromJSON(this string json, Type type)
		=> string.IsNullOrWhiteSpace(json) ? null : JsonSerializer.Deserialize(json, type, readOptions);

	public static object? FromJSON(this byte[] json, Type type)
		=> json is null || json.Length == 0 ? null : JsonSerializer.Deserialize(json, type, readOptions);

	/// <summary>JSON bytes read back as the given run-time type.</summary>
	public static object? FromJSONUnsafe(this byte[] json, Type type) => FromJSON(json, type);

	public static object? FromJSON(this ReadOnlyMemory<byte> json, Type type)
		=> json.IsEmpty ? null : JsonSerializer.Deserialize(json.Span, type, readOptions);

	/// <summary>Writes the JSON of obj (UTF-8) into stream.</summary>
	public static Task ToJSON(this object obj, System.IO.Stream stream)
		=> JsonSerializer.SerializeAsync(stream, obj, obj?.GetType() ?? typeof(object), jsonOptions(false, false, false, false));
	#endregion

	#region MessagePack
	/// <summary>
	/// Resolvers the MessagePack helpers consult before the standard ones: each project's
	/// generated resolver and custom formatters register here.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class GeneratedResolvers
	{
		private static readonly List<IFormatterResolver> registered = new() { MessagePack.GeneratedMessagePackResolver.Instance };
		private static MessagePackSerializerOptions? options, optionsLz4;
		private static volatile int version;

		/// <summary>Grows by one with every registration, so users of Registered can rebuild what they made from it.</summary>
		public static int Version => version;

		/// <summary>The registered resolvers, latest first.</summary>
		public static IReadOnlyList<IFormatterResolver> Registered
		{
			get
			{
				lock (registered) return registered.ToArray();
			}
		}

		public static void RegisterResolver(IFormatterResolver resolver)
		{
			if (resolver is null) return;
			lock (registered)
			{
				if (registered.Contains(resolver)) return;
				// Later registrations come first, so a project can override earlier formatters.
				registered.Insert(0, resolver);
				options = optionsLz4 = null;
				version++;
			}
		}

		public static MessagePackSerializerOptions Options(bool lz4)
		{
			var o = lz4 ? optionsLz4 : options;
			if (o is not null) return o;
			lock (registered)
			{
				var resolver = CompositeResolver.Create(registered.Append(StandardResolver.Instance).ToArray());
				options = MessagePackSerializerOptions.Standard.WithResolver(resolver);
				optionsLz4 = options.WithCompression(MessagePackCompression.Lz4BlockArray);
				return lz4 ? optionsLz4 : options;
			}
		}
	}

	/// <summary>MessagePack bytes of obj (LZ4-compressed with lz4), with the registered resolvers.</summary>
	public static byte[] ToMsgPack<T>(this T obj, bool lz4 = false) => MessagePackSerializer.Serialize(obj, GeneratedResolvers.Options(lz4));

	public static T? FromMsgPack<T>(this byte[] data, bool lz4 = false)
		=> data is null || data.Length == 0 ? default : MessagePackSerializer.Deserialize<T>(data, GeneratedResolvers.Options(lz4));

	public static object? FromMsgPack(this byte[] data, Type type, bool lz4 = false)
		=> data is null || data.Length == 0 ? null : MessagePackSerializer.Deserialize(type, data, GeneratedResolvers.Options(lz4));

	/// <summary>MessagePack bytes of obj serialized as its run-time type.</summary>
	public static byte[] ToMsgPackUnsafe(this object obj, bool lz4 = false)
		=> MessagePackSerializer.Serialize(obj?.GetType() ?? typeof(object), obj, GeneratedResolvers.Options(lz4));

	public static object? FromMsgPackUnsafe(this byte[] data, Type type, bool lz4 = false) => FromMsgPack(data, type, lz4);

	public static T? FromMsgPackUnsafe<T>(this byte[] data, bool lz4 = false) => FromMsgPack<T>(data, lz4);
	#endregion
}
