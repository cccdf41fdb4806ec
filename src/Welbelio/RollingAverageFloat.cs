using System;
using System.ComponentModel;

namespace Welbelio
{
	/// <summary>
	/// Average of the last sampleCount values (a window that starts full of initValue).
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class RollingAverageFloat
	{
		private readonly float[] sampleValues;
		private float valueSum;
		private int currentPosition;

		public RollingAverageFloat(int sampleCount, float initValue)
		{
			if (sampleCount < 1) throw new ArgumentOutOfRangeException(nameof(sampleCount));
			sampleValues = new float[sampleCount];
			for (int i = 0; i < sampleCount; i++)
				sampleValues[i] = initValue;
			valueSum = initValue * sampleCount;
		}

		public void AddValue(float newValue)
		{
			lock (this)
			{
				valueSum += newValue - sampleValues[currentPosition];
				sampleValues[currentPosition] = newValue;
				if (++currentPosition >= sampleValues.Length)
				{
					// Once per pass the sum is rebuilt from the samples, dropping accumulated rounding error.
					currentPosition = 0;
					valueSum = 0;
					foreach (var v in sampleValues)
						valueSum += v;
				}
			}
		}

		public float AverageValue
		{
			get
			{
				lock (this)
					return valueSum / sampleValues.Length;
			}
		}
	}
}
