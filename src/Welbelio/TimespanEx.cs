using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Runtime.CompilerServices;
using System.Threading;

namespace Welbelio;

/// <summary>
/// Time span and timestamp in one value type. The unit is the TimeSpan tick (100 ns).
/// GetTimeStamp() reads the monotonic clock (never zero, so a zero value means "not set");
/// Get_UTC_Timestamp() is the wall-clock time since the Unix epoch.
/// </summary>
[EditorBrowsable(EditorBrowsableState.Never)]
public struct TimespanEx : IEquatable<TimespanEx>, IComparable<TimespanEx>, IComparable
{
	/// <summary>Ticks of 100 ns.</summary>
	public long InternalTime;

	public TimespanEx(long ticks) { InternalTime = ticks; }

	/// <summary>Epoch of timestamps stored as numbers (milliseconds or minutes since it).</summary>
	public static readonly DateTime TimestampSerializationEpoch = DateTime.UnixEpoch;

	public static readonly TimespanEx Zero = new(0);
	public static readonly TimespanEx MaxValue = new(long.MaxValue);
	/// <summary>Tick count that means "no timeout".</summary>
	public static readonly TimespanEx MaxTick = new(long.MaxValue);
	/// <summary>Initial value for "last done at" stamps, far enough back that any interval test passes at once.</summary>
	public static readonly TimespanEx CacheTimestampInit = new(-TimeSpan.TicksPerDay * 365);

	public static readonly TimespanEx MilliSeconds_10 = FromMilliseconds(10);
	public static readonly TimespanEx MilliSeconds_250 = FromMilliseconds(250);
	public static readonly TimespanEx Seconds_2 = FromSeconds(2);
	public static readonly TimespanEx Seconds_3 = FromSeconds(3);
	public static readonly TimespanEx Seconds_4 = FromSeconds(4);
	public static readonly TimespanEx Seconds_5 = FromSeconds(5);
	public static readonly TimespanEx Seconds_10 = FromSeconds(10);
	public static readonly TimespanEx Seconds_15 = FromSeconds(15);
	public static readonly TimespanEx Seconds_20 = FromSeconds(20);
	public static readonly TimespanEx Seconds_30 = FromSeconds(30);
	public static readonly TimespanEx Seconds_40 = FromSeconds(40);
	public static readonly TimespanEx Seconds_60 = FromSeconds(60);
	public static readonly TimespanEx OneMinute = FromMinutes(1);
	public static readonly TimespanEx Minute_5 = FromMinutes(5);
	public static readonly TimespanEx OneHour = FromHours(1);

	private static readonly double stopwatchToTicks = (double)TimeSpan.TicksPerSecond / Stopwatch.Frequency;

	#region factories
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static TimespanEx FromTicks(long ticks) => new(ticks);
	public static TimespanEx FromMilliseconds(double ms) => new((long)(ms * TimeSpan.TicksPerMillisecond));
	public static TimespanEx FromSeconds(double seconds) => new((long)(seconds * TimeSpan.TicksPerSecond));
	public static TimespanEx FromMinutes(double minutes) => new((long)(minutes * TimeSpan.TicksPerMinute));
	public static TimespanEx FromHours(double hours) => new((long)(hours * TimeSpan.TicksPerHour));
	public static TimespanEx FromTimeSpan(TimeSpan timeSpan) => new(timeSpan.Ticks);
	public static TimespanEx? FromTimeSpan(TimeSpan? timeSpan) => timeSpan is null ? null : new(timeSpan.Value.Ticks);
	#endregion

	#region clocks
	/// <summary>Monotonic timestamp (not wall-clock); only differences between two of them mean something.</summary>
	[MethodImpl(MethodImplOptions.AggressiveInlining)]
	public static TimespanEx GetTimeStamp() => new((long)(Stopwatch.GetTimestamp() * stopwatchToTicks));

	/// <summary>Wall-clock time since the Unix epoch, UTC.</summary>
	public static TimespanEx Get_UTC_Timestamp() => new(DateTime.UtcNow.Ticks - DateTime.UnixEpoch.Ticks);

	public static DateTime Get_DateTimeUTC_Timestamp() => DateTime.UtcNow;

	/// <summary>
	/// True when at least interval has passed since lastTimestamp; lastTimestamp is then set to now.
	/// </summary>
	public static bool TimeElapsedAndUpdate(ref TimespanEx lastTimestamp, TimespanEx interval)
	{
		var now = GetTimeStamp();
		if (now - lastTimestamp < interval)
			return false;
		lastTimestamp = now;
		return true;
	}
	#endregion

	#region accessors
	public long Ticks => InternalTime;
	public bool IsZero => InternalTime == 0;
	public float MillisecondsF => (float)((double)InternalTime / TimeSpan.TicksPerMillisecond);
	public int MillisecondsI => (int)(InternalTime / TimeSpan.TicksPerMillisecond);
	public long MillisecondsL => InternalTime / TimeSpan.TicksPerMillisecond;
	/// <summary>Whole milliseconds, clamped to the uint range (negative spans give 0).</summary>
	public uint MillisecondsUInt => (uint)Math.Clamp(InternalTime / TimeSpan.TicksPerMillisecond, 0L, uint.MaxValue);
	public float SecondsF => (float)((double)InternalTime / TimeSpan.TicksPerSecond);
	public int SecondsI => (int)(InternalTime / TimeSpan.TicksPerSecond);
	/// <summary>Whole seconds of the span (all of them, not the 0-59 component).</summary>
	public long Seconds => InternalTime / TimeSpan.TicksPerSecond;
	public double TotalSeconds => (double)InternalTime / TimeSpan.TicksPerSecond;

	public TimeSpan ToSystemTimeSpan() => new(InternalTime);
	#endregion

	#region operators
	public static TimespanEx operator +(TimespanEx a, TimespanEx b) => new(a.InternalTime + b.InternalTime);
	public static TimespanEx operator -(TimespanEx a, TimespanEx b) => new(a.InternalTime - b.InternalTime);
	public static TimespanEx operator -(TimespanEx a) => new(-a.InternalTime);
	public static TimespanEx operator *(TimespanEx a, int b) => new(a.InternalTime * b);
	public static TimespanEx operator *(int a, TimespanEx b) => new(a * b.InternalTime);
	public static TimespanEx operator *(TimespanEx a, float b) => new((long)(a.InternalTime * (double)b));
	public static TimespanEx operator *(TimespanEx a, double b) => new((long)(a.InternalTime * b));
	public static TimespanEx operator /(TimespanEx a, int b) => new(a.InternalTime / b);
	public static TimespanEx operator /(TimespanEx a, float b) => new((long)(a.InternalTime / (double)b));
	public static bool operator ==(TimespanEx a, TimespanEx b) => a.InternalTime == b.InternalTime;
	public static bool operator !=(TimespanEx a, TimespanEx b) => a.InternalTime != b.InternalTime;
	public static bool operator <(TimespanEx a, TimespanEx b) => a.InternalTime < b.InternalTime;
	public static bool operator >(TimespanEx a, TimespanEx b) => a.InternalTime > b.InternalTime;
	public static bool operator <=(TimespanEx a, TimespanEx b) => a.InternalTime <= b.InternalTime;
	public static bool operator >=(TimespanEx a, TimespanEx b) => a.InternalTime >= b.InternalTime;

	/// <summary>A plain number is taken as seconds.</summary>
	public static implicit operator TimespanEx(double seconds) => FromSeconds(seconds);
	public static implicit operator TimespanEx(TimeSpan timeSpan) => new(timeSpan.Ticks);
	public static explicit operator TimeSpan(TimespanEx value) => new(value.InternalTime);
	#endregion

	public bool Equals(TimespanEx other) => InternalTime == other.InternalTime;
	public override bool Equals(object? obj) => obj is TimespanEx other && other.InternalTime == InternalTime;
	public override int GetHashCode() => InternalTime.GetHashCode();
	public int CompareTo(TimespanEx other) => InternalTime.CompareTo(other.InternalTime);
	public int CompareTo(object? obj) => obj is TimespanEx other ? CompareTo(other) : 1;
	public override string ToString() => new TimeSpan(InternalTime).ToString();
}

[EditorBrowsable(EditorBrowsableState.Never)]
public static class TimespanExExtensions
{
	/// <summary>Sets the stamp to now; safe against concurrent writers.</summary>
	public static void UpdateTimeStampInterlocked(ref this TimespanEx timestamp)
		=> Interlocked.Exchange(ref timestamp.InternalTime, TimespanEx.GetTimeStamp().InternalTime);

	public static TimespanEx Seconds(this int seconds) => TimespanEx.FromSeconds(seconds);
}
