/*
 * Keeps a sliding window of the last SampleCount keyed samples and returns the sample whose key is
 * the median. AddSample shifts the window left by one and appends the new sample at the end. It
 * then sorts the window by key and takes index SampleCount/2; with 5 samples, that is the
 * third-smallest key.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;

namespace Welbelio
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	public struct MedianFilter<T>
	{
		int SampleCount;
	
		KeyValuePair<float, T>[] Samples;
		public T MedianSample;
	
		public MedianFilter( int SampleCount, float InitKey = 0, T InitSample = default(T) )
		{
			this.SampleCount = SampleCount;
			Samples = new KeyValuePair<float, T>[SampleCount];
			MedianSample = default(T);
		
			for (int i = 0; i < SampleCount; i++)
				Samples[i] = new KeyValuePair<float, T>( InitKey, InitSample );
		}
	
		public T AddSample( float Key, T Sample )
		{
			for (int i = 0; i < SampleCount - 1; i++)
				Samples[i] = Samples[i + 1];
		
			Samples[SampleCount - 1] = new KeyValuePair<float, T>( Key, Sample );
		
			return MedianSample = Samples.OrderBy( v => v.Key ).ElementAt( SampleCount / 2 ).Value;
		}
	
		public void ResetValues( float Key, T Sample )
		{
			for (int i = 0; i < SampleCount; i++)
				Samples[i] = new KeyValuePair<float, T>( Key, Sample );
		}
	}
}
