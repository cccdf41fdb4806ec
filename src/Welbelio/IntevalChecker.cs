/*
 * Two interval helpers built on TimespanEx. IntervalLocker blocks the calling thread in Sync until
 * at least TargetInterval has passed since the previous Sync, and then stamps the current time.
 * IntervalMonitor does not block: callers pass in timestamps and it reports whether more than
 * Interval has passed since LastTimeStamp. Only its Reset and CheckAndTimestamp forms move
 * LastTimeStamp forward and record the gap in LastDelta.
 */
using System;
using System.ComponentModel;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;

namespace Welbelio
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public class IntervalLocker
	{
		public TimespanEx TargetInterval;
		private TimespanEx lastStamp;
		public IntervalLocker( TimespanEx TargetInterval )
		{
			lastStamp = TimespanEx.Zero;
			this.TargetInterval = TargetInterval;
		}

		public void Sync()
		{
			// A zero interval returns at once and leaves lastStamp untouched.
			if( TargetInterval == 0 )
				return;
			
			var delta = TimespanEx.GetTimeStamp() - lastStamp;
			while( delta < TargetInterval )
			{
				// Each pass sleeps 80% of the time still left and then measures again, so the loop
				// comes up on the target instead of overshooting. For example, 10 ms left sleeps 8
				// ms; about 2 ms left sleeps 1 ms; under 1.25 ms left casts to 0 and breaks.
				var timePassed = (int)((TargetInterval - delta).MillisecondsF * 0.8);
				if( timePassed <= 0 )
					break;
				Task.Delay( timePassed ).Wait();
				delta = TimespanEx.GetTimeStamp() - lastStamp;
			}
			// The stamp is taken after the wait, so the next interval counts from when this call
			// returns.
			lastStamp = TimespanEx.GetTimeStamp();
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public class IntervalMonitor
	{
		private float invInterval;
		public TimespanEx LastTimeStamp;
		public TimespanEx LastDelta;
		private TimespanEx _Interval;
		public TimespanEx Interval
		{
			get
			{
				return _Interval;
			}
			set
			{
				_Interval = value;
				// The interval is floored at 0.0001 s before taking the reciprocal, so a zero
				// interval does not divide by zero.
				invInterval = 1f / Interval.SecondsF.ClampFloor( 0.0001f );
			}
		}

		public IntervalMonitor( TimespanEx Interval )
		{
			LastTimeStamp = TimespanEx.Zero;
			LastDelta = TimespanEx.Zero;
			this.invInterval = 0;
			_Interval = TimespanEx.Zero;
			this.Interval = Interval;
		}

		public void Reset( TimespanEx Timestamp )
		{
			// This sets the base timestamp even if the interval has not passed.
			this.LastDelta = Timestamp - LastTimeStamp;
			this.LastTimeStamp = Timestamp;
		}
		public Boolean IntervalPassed( TimespanEx Timestamp )
		{
			// The comparison is strict: a timestamp exactly Interval after the last one does not
			// count as passed.
			return LastTimeStamp + Interval < Timestamp;
		}
		public Boolean CheckLocked( TimespanEx Timestamp )
		{
			// The lock is on the monitor object itself, and only the Locked variants take it.
			lock (this)
				return Check( Timestamp, null );
		}
		public Boolean Check( TimespanEx Timestamp )
		{
			return Check( Timestamp, null );
		}

		public Boolean Check( TimespanEx Timestamp, Action<TimespanEx> OnIntervalPassedCallback )
		{
			if( LastTimeStamp + Interval < Timestamp )
			{
				// Check never updates LastDelta, so the callback gets the gap recorded by the last
				// timestamping call.
				if( OnIntervalPassedCallback != null )
					OnIntervalPassedCallback( LastDelta );

				return true;
			}
			return false;
		}


		public Boolean CheckAndTimestampLocked( TimespanEx Timestamp )
		{
			lock (this)
				return CheckAndTimestamp( Timestamp, null );
		}
		public Boolean CheckAndTimestamp( TimespanEx Timestamp )
		{
			return CheckAndTimestamp( Timestamp, null );
		}
		public Boolean CheckAndTimestamp( TimespanEx Timestamp, Action<TimespanEx> OnIntervalPassedCallback )
		{
			if( LastTimeStamp + Interval < Timestamp )
			{
				this.LastDelta = Timestamp - LastTimeStamp;
				this.LastTimeStamp = Timestamp;

				if( OnIntervalPassedCallback != null )
					OnIntervalPassedCallback( LastDelta );

				return true;
			}
			return false;
		}

	}
}
