/*
 * Keeps a running average of TimespanEx values in a circular buffer. AddValue overwrites the
 * oldest slot, adjusts the running sum, and recomputes the sum from the stored samples each time
 * the write position wraps. AverageValue multiplies the sum by a cached reciprocal of the count.
 * Both take a lock on the instance.
 */
using System;
using System.ComponentModel;

namespace Welbelio
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class RollingAverageTimestampEx
	{
		private TimespanEx[] sampleValues;
		private int sampleCount;
		private float invsampleCount;
		private TimespanEx valueSum;
		private int currentPosition;
		public RollingAverageTimestampEx( int sampleCount )
		{
			this.sampleValues = new TimespanEx[sampleCount];
		}
		public RollingAverageTimestampEx( int sampleCount, TimespanEx initValue )
		{
			this.sampleValues = new TimespanEx[sampleCount];
			for (int i = 0; i < sampleCount; i++)
				this.sampleValues[i] = initValue;
			this.valueSum = initValue * sampleCount;
			this.sampleCount = sampleCount;
			this.invsampleCount = 1.0f / sampleCount;
		}

		public void AddValue( TimespanEx newValue )
		{
			lock (this)
			{
				var samples = sampleValues.AsSpan();

				//calculation
				this.valueSum -= samples[currentPosition];
				this.valueSum += newValue;

				//store sample
				samples[currentPosition] = newValue;
				this.currentPosition++;
				// Under the one-argument constructor, sampleCount starts at 0 and grows with each
				// write until the buffer first wraps, so the average covers only filled slots.
				// With an initial value, sampleCount already equals the buffer length.
				if (this.currentPosition > sampleCount)
				{
					this.sampleCount = this.currentPosition;
					this.invsampleCount = 1.0f / this.sampleCount;
				}

				if (this.currentPosition >= samples.Length)
				{ //periodic fix
					//reset position
					this.currentPosition = 0;

					//recalculate
					this.valueSum = samples[0];
					for (int i = 1; i < this.sampleCount; i++)
						this.valueSum += samples[i];
				}
			}
		}

		public TimespanEx AverageValue
		{
			get
			{
				lock (this)
				{
					// Before the first value is added under the one-argument constructor, the
					// count is 0 and the default sum is returned as it stands.
					return this.sampleCount == 0 ? valueSum : (this.valueSum * invsampleCount);
				}
			}
		}
	}
}
