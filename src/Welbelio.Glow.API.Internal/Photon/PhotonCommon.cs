/*
 * Moves errors and trace data between processes. Pack flattens an IPhotonException into
 * MessagePack-keyed fields and stores any attached data as contractless MessagePack bytes together
 * with the data's portable type name. UnPack rebuilds a PhotonException on the receiving side,
 * resolving that name and deserializing only types that isSafeType accepts. Resolved names and
 * safety verdicts live in static caches shared by every instance. PhotonTraceInfo and its nested
 * classes describe timing, events and activities under short JSON property names.
 */
using System;
using System.ComponentModel;
using Welbelio;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Fiber;
using MessagePack;
using System.Text.Json.Serialization;
using System.Collections.Generic;
using Microsoft.Extensions.Logging;

namespace Welbelio.Glow.API.Internal.Photon
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject(keyAsPropertyName: false)]
	public sealed class PhotonExceptionPacked : FiberMsg
	{
		protected const int KeyBase = 0;
		protected const int KeyCount = 6;

		[Flags]
		[EditorBrowsable(EditorBrowsableState.Never)]
		public enum eFlags
		{
			None = 0,
			IsUnhandledException = 1,
			IsModelValidationException = 2,
			IsOperationCancelledException = 4
		}

		[Key(KeyBase + 0)]
		public int StatusCode { get; set; }
		[Key(KeyBase + 1)]
		public string ContentType { get; set; }
		[Key(KeyBase + 2)]
		public string ErrorMessage { get; set; }
		[Key(KeyBase + 3)]
		public string StackTrace { get; set; }
		[Key(KeyBase + 4)]
		public byte[] ErrorData { get; set; }
		[Key(KeyBase + 5)]
		public string ErrorDataType { get; set; }
		[Key(KeyBase + 6)]
		public eFlags Flags { get; set; }

		/// <summary>
		/// Returns null for a null error. The stack trace is copied only when packStackTrace is
		/// true, and Flags is always left as None here.
		/// </summary>
		public static PhotonExceptionPacked Pack(IPhotonException? err, bool packStackTrace)
		{
			if (err == null) return null;

			var ret = new PhotonExceptionPacked
			{
				StatusCode = (int)err.StatusCode,
				ErrorMessage = err.Message
			};
			ret.StackTrace = packStackTrace ? err.StackTrace : null;
			ret.ContentType = err.ContentType;
			ret.Flags = PhotonExceptionPacked.eFlags.None;
			SerializeData(ret, err.ExceptionData);
			return ret;
		}

		/// <summary>
		/// Fills ErrorDataType and ErrorData on ret from data; null data leaves both untouched. If
		/// naming or serializing the type throws, both fields are cleared together, so a receiver
		/// never gets a type name without bytes or bytes without a type name.
		/// </summary>
		public static void SerializeData(PhotonExceptionPacked ret, object data)
		{
			if (data == null) return;

			Type dataType = data?.GetType();
			if (dataType != null)
			{
				try
				{
					ret.ErrorDataType = dataType.AssemblyQualifiedName_Portable();
					// contractless (a safe type is a plain class), in no-lz mode for unicode compatibility with javascript msgpack library
					ret.ErrorData = MessagePackSerializer.Serialize(dataType, data, MessagePack.Resolvers.ContractlessStandardResolver.Options);
				}
				catch { ret.ErrorData = null; ret.ErrorDataType = null; }
			}
		}

		/// <summary>
		/// Verdict caches for isSafeType. A checked type lands in one of the two sets, so the
		/// reflection checks run once per type.
		/// </summary>
		private readonly static HashSetTS<Type> safeTypeCache = new HashSetTS<Type>();
		private readonly static HashSetTS<Type> unsafeTypeCache = new HashSetTS<Type>();

		/// <summary>
		/// Maps a type-name string to its resolved type, or to null when the name did not resolve
		/// or the type was rejected, so a repeated bad name skips Type.GetType.
		/// </summary>
		private readonly static DictionaryTS<string, Type> typeCache = new DictionaryTS<string, Type>();
		public PhotonException UnPack()
		{
			object obj = null;
			// Data is decoded only when both bytes and a type name are present; otherwise the
			// rebuilt exception carries no data.
			if (ErrorData != null && ErrorData.Length > 0 && !string.IsNullOrEmpty(ErrorDataType))
			{
				try
				{
					if (!typeCache.TryGetValue(ErrorDataType, out Type type))
					{
						// A failed resolution leaves type null, which isSafeType rejects, and that
						// null is what gets cached for the name.
						try { type = Type.GetType(ErrorDataType); } catch { }
						type = (isSafeType(type) ? type : null);
						typeCache[ErrorDataType] = type;
					}
					if (type != null)
					{
						obj = MessagePackSerializer.Deserialize(type, ErrorData, MessagePack.Resolvers.ContractlessStandardResolver.Options);
					}

				}
				catch
				{
					// Any deserialization failure drops the data, but the exception is still
					// rebuilt with its status code, message and content type.
					obj = null;
				}
			}

			return new PhotonException((HttpStatusCode)StatusCode, ErrorMessage).WithData(obj).WithContentType(ContentType);

		}
		/// <summary>
		/// Looks in the negative cache before the positive one. Nothing here removes entries, so
		/// once a verdict is reached it stands for every later call.
		/// </summary>
		private static bool isSafeType(Type dataType)
		{
			if (dataType == null) return false;
			if (unsafeTypeCache.Contains(dataType)) return false;

			bool isSafe = false;

			if (safeTypeCache.Contains(dataType)) return true;

			// Anonymous types are recognised by the compiler-generated marker, a generic form, and
			// a name that starts with "<>" and contains "AnonymousType". Any other type must
			// implement SafeType or carry SafeTypeAttribute, and the attribute also counts when it
			// sits on a base class.
			if (dataType.IsDefined(typeof(System.Runtime.CompilerServices.CompilerGeneratedAttribute), false)
				&& dataType.IsGenericType
				&& dataType.Name.StartsWith("<>")
				&& dataType.Name.Contains("AnonymousType")
				)
			{
				isSafe = true;
			}
			else if (
				typeof(SafeType).IsAssignableFrom(dataType) ||
				dataType.IsDefined(typeof(SafeTypeAttribute), inherit: true)
			)
			{
				isSafe = true;
			}

			if (isSafe)
			{
				safeTypeCache.Add(dataType);
				return true;
			}
			else
			{
				unsafeTypeCache.Add(dataType);
				return false;
			}
		}
	}

	/// <summary>
	/// Trace record serialized with one- to three-letter JSON property names. Activities carry
	/// their own nested event lists, and each event stores a LogLevel as its type.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class PhotonTraceInfo
	{
		[JsonPropertyName("t")]
		public long EnterTimestamp { get; set; }

		[JsonPropertyName("ppn")]
		public uint ParentPhotonNonce { get; set; }

		[JsonPropertyName("d")]
		public long TotalDuration { get; set; }

		[JsonPropertyName("pd")]
		public long ProcessingDuration { get; set; }

		[JsonPropertyName("ev")]
		public List<EventInfo> Events { get; set; }

		[JsonPropertyName("a")]
		public List<ActivityInfo> Activities { get; set; }

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class EventInfo
		{
			[JsonPropertyName("n")]
			public string Name { get; set; }
			[JsonPropertyName("t")]
			public LogLevel Type { get; set; }
			[JsonPropertyName("s")]
			public long EnterOffsetTimestamp { get; set; }
			[JsonPropertyName("tags")]
			public Dictionary<string, object> Tags { get; set; }    //potentially null (no tags)
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public class ActivityInfo
		{
			[JsonPropertyName("n")]
			public string Name { get; set; }
			[JsonPropertyName("s")]
			public long EnterOffsetTimestamp { get; set; }
			[JsonPropertyName("d")]
			public long Duration { get; set; }
			[JsonPropertyName("tags")]
			public Dictionary<string, object> Tags { get; set; }    //potentially null (no tags)
			[JsonPropertyName("ev")]
			public List<EventInfo> Events { get; set; }
		}
	}
}
