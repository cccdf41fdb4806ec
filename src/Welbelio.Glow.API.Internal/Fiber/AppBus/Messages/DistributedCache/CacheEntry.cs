/*
 * Holds one distributed-cache value together with its key, flags, scope, serializer, tags and
 * expiry settings, serialized by MessagePack with fixed integer keys 0 to 13. The value lives in
 * one of three slots: a string, a byte buffer or a nullable 64-bit number. IsTimeoutValid reads
 * only the two *At times, ComputeEntrySize sums whichever slots are set, and
 * checkRefreshtimeElapsed throttles callers through a field that is never serialized.
 */
namespace Welbelio.Glow.API.Internal.Fiber.AppBus.Messages.DistributedCache
{
	using System;
    using System.Collections.Generic;
    using System.ComponentModel;
	using System.Text.Json.Serialization;
	using Welbelio.Glow.SDK;
	using Welbelio.Glow.SDK.Fiber;
	using SDK;

	using MessagePack;


	/*--------------------------------------------------------------------------------------------*/


	#region Definitions

	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public sealed class CacheEntry
	{
		/// <summary>
		/// Bit flags combined with OR: the behaviour bits sit at bits 0 and 1 and the value-type
		/// bits at bits 10 to 15, so Persist | ValueType_String equals 1 + 4096 = 4097.
		/// </summary>
		[EditorBrowsable(EditorBrowsableState.Never)]
		[Flags]
		public enum eFlags
		{
			None                       = 0,
			Persist                    = 1 << 0,
            WaitForFullPropagation     = 1 << 1,

			ValueType_Null             = 1 << 10,
			ValueType_Object           = 1 << 11,
			ValueType_String           = 1 << 12,
			ValueType_Buffer           = 1 << 13,
			ValueType_Number_Integer   = 1 << 14,
			ValueType_Number_Decimal   = 1 << 15,
		}

		/// <summary>
		/// The integer Key numbers fix each field's position in the serialized array, so
		/// renumbering or reusing one makes already serialized entries load into the wrong fields.
		/// </summary>
		[Key(0)]														public Int64						Id { get; set; }
		[Key(1)][MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]public String						Key { get; set; }
		[Key(2)]														public eFlags						Flags { get; set; }
		[Key(3)]														public GlowAppScope					Scope { get; set; }
		[Key(4)]														public AppDataSerializer			Serializer { get; set; }
		[Key(5)]                                                        public Int64						Timestamp { get; set; }

		// values:
		[Key(6)]  [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]  public String						Value_String { get; set; }
		[Key(7)]														public Byte[]						Value_Buffer { get; set; }
		[Key(8)]														public Nullable<Int64>				Value_Number { get; set; }

		// tags:
		[Key(9)]														public List<string>					Tags { get; set; }

		// local vars
		[NonSerialized, IgnoreMember, JsonIgnore] DateTime LastTimeRefreshChecked;

		// timeouts:
		[Key(10)]                                                        public Nullable<TimeSpan>			AbsoluteExpiration { get; set; }
		/// <summary>
		/// These spans are not read by the methods here; IsTimeoutValid uses only the *At
		/// timestamps below.
		/// </summary>
		[Key(11)]                                                        public Nullable<TimeSpan>			SlidingExpiration { get; set; }

		[Key(12)]														public Nullable<DateTime>			AbsoluteExpirationAt { get; set; }
		[Key(13)]														public Nullable<DateTime>			SlidingExpirationAt { get; set; }


		#region Methods


		/// <summary>
		/// An entry with neither time set never expires; otherwise it fails once either time has
		/// passed, with 5 seconds of grace. Example: with AbsoluteExpirationAt 12:00:00, a call at
		/// 12:00:04 compares 11:59:59 and returns true, while a call at 12:00:06 compares 12:00:01
		/// and returns false. The stored times are compared against DateTime.UtcNow, and DateTime
		/// comparison ignores Kind.
		/// </summary>
		public Boolean IsTimeoutValid()
		{
			var absExpiration = AbsoluteExpirationAt;
			var slidExpiration = SlidingExpirationAt;

			if (absExpiration is null && slidExpiration is null)
				return true;                                                                                                       // no timeout set, so its valid.

			var now = DateTime.UtcNow.AddSeconds(-5);

			if (absExpiration is not null)
			{
				if (now > absExpiration)
					return false;
			}

			if (slidExpiration is not null)
			{
				if (now > slidExpiration)
					return false;
			}

			return true;                                                                                                       // not timed out.
		}

		/// <summary>
		/// Counts the value slots only: the string adds its character count rather than encoded
		/// bytes, the buffer adds its bytes, and a present number adds 8. Example: "abc" plus a
		/// 10-byte buffer gives 13. The key and the tags are not counted.
		/// </summary>
		public Int64 ComputeEntrySize()
		{
			return
				(Value_String?.Length ?? 0) +
				(Value_Buffer?.Length ?? 0) +
				(Value_Number is not null ? 8 : 0) +
				0;
		}


		/// <summary>
		/// Returns true at most once per 100 ms for this instance. The field starts at
		/// DateTime.MinValue, so the first call returns true. A call 50 ms later returns false and
		/// leaves the stored time as it was, and a call at 120 ms returns true and resets it.
		/// lock(this) keeps two concurrent callers from both passing.
		/// </summary>
		public Boolean checkRefreshtimeElapsed()
		{
			lock (this)
			{
				var now = DateTime.Now;
				if ((now - LastTimeRefreshChecked).TotalMilliseconds < 100)
					return false;

				LastTimeRefreshChecked = now;
				return true;
			}
		}

		#endregion
	}
	#endregion

}
