/*
 * Collects samples and reduces them to percentile summaries. MetricsPercentileCalculator<T>
 * appends samples to a locked list, which MaxCount can cap. GetPercentiles sorts that list, picks
 * values at fixed fractions of its last index into a MetricsPercentiles<T>, and clears it. With
 * double buffering, each read first swaps the active list with the spare, so writers keep filling
 * the other list. MetricsPercentiles1<T> holds a five-point subset, and the extension methods
 * combine such subsets for float and uint.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading;
using MessagePack;

namespace Welbelio
{
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public struct MetricsPercentiles<T>
	{
		/// <summary>
		/// The MessagePack keys set each field's place in serialized data, so changing them breaks
		/// reading of data written earlier.
		/// </summary>
		[Key(0)]
		public T P0 { get; set; }
		[Key(1)]
		public T P25 { get; set; }
		[Key(2)]
		public T P50 { get; set; }
		[Key(3)]
		public T P75 { get; set; }
		[Key(4)]
		public T P90 { get; set; }
		[Key(5)]
		public T P95 { get; set; }
		[Key(6)]
		public T P99 { get; set; }
		[Key(7)]
		public T P100 { get; set; }
	}


	#region OPTIMIZATION
	/// <summary>
	/// This struct reuses keys 0 to 4 for a different set of fields than
	/// MetricsPercentiles&lt;T&gt;, so the two serialized layouts do not match.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	[MessagePackObject]
	public struct MetricsPercentiles1<T>
	{
		public MetricsPercentiles1( T v )
		{
			P0 = v;
			P50 = v;
			P75 = v;
			P95 = v;
			P100 = v;
		}
		public MetricsPercentiles1( T P0, T P50, T P75, T P95, T P100 )
		{
			this.P0 = P0;
			this.P50 = P50;
			this.P75 = P75;
			this.P95 = P95;
			this.P100 = P100;
		}
		/// <summary>
		/// P25, P90 and P99 of the parent are dropped.
		/// </summary>
		public MetricsPercentiles1( MetricsPercentiles<T> parent )
		{
			P0 = parent.P0;
			P50 = parent.P50;
			P75 = parent.P75;
			P95 = parent.P95;
			P100 = parent.P100;
		}

		[Key(0)]
		public T P0 { get; set; }
		[Key(1)]
		public T P50 { get; set; }
		[Key(2)]
		public T P75 { get; set; }
		[Key(3)]
		public T P95 { get; set; }
		[Key(4)]
		public T P100 { get; set; }
	}

	/// <summary>
	/// This base type lets code read Count without knowing the sample type.
	/// </summary>
	[EditorBrowsable(EditorBrowsableState.Never)]
	public abstract class MetricsPercentileCalculator
	{
		public abstract int Count { get; }
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public sealed class MetricsPercentileCalculator<T> : MetricsPercentileCalculator
	{
		protected List<T> _Items1;
		protected List<T> _Items2;
		public int? MaxCount { get; set; }
		/// <summary>
		/// This constructor creates both lists, so every read swaps buffers.
		/// </summary>
		public MetricsPercentileCalculator()
		{
			_Items1 = new List<T>( 0 );
			_Items2 = new List<T>( 0 );
		}
		/// <summary>
		/// When doubleBuffered is false, _Items2 stays null, and reads sort and clear the same list
		/// that writers append to.
		/// </summary>
		public MetricsPercentileCalculator( bool doubleBuffered )
		{
			_Items1 = new List<T>( 32 );
			if (doubleBuffered)
				_Items2 = new List<T>( 0 );
		}

		public override int Count
		{
			get
			{
				return _Items1.Count;
			}
		}
		public void AddSample( T sample )
		{
			var l = _Items1;
			if (l != null)
			{
				lock (l)
				{
					// A null MaxCount means there is no cap.
					if (MaxCount == null || l.Count < MaxCount)
						l.Add( sample );
				}
			}
		}
		public void AddSample( MetricsPercentiles<T> sample )
		{
			var l = _Items1;
			if (l != null)
			{
				lock (l)
				{
					// The cap is checked once per summary, and all eight values are then added.
					// With MaxCount 10 and 7 items, the list ends at 15.
					if (MaxCount == null || l.Count < MaxCount)
					{
						l.Add( sample.P0 );
						l.Add( sample.P25 );
						l.Add( sample.P50 );
						l.Add( sample.P75 );
						l.Add( sample.P90 );
						l.Add( sample.P95 );
						l.Add( sample.P99 );
						l.Add( sample.P100 );
					}
				}
			}
		}
		public void AddSample( MetricsPercentiles1<T> sample )
		{
			var l = _Items1;
			if (l != null)
			{
				lock (l)
				{
					if (MaxCount == null || l.Count < MaxCount)
					{
						l.Add( sample.P0 );
						l.Add( sample.P50 );
						l.Add( sample.P75 );
						l.Add( sample.P95 );
						l.Add( sample.P100 );
					}
				}
			}
		}
		public void AddSamples( IEnumerable<T> samples )
		{
			if (samples == null)
				return;

			var l = _Items1;
			if (l != null)
			{
				lock (l)
				{
					foreach (T sample in samples)
					{
						// Samples past the cap are skipped, but the rest of the sequence is still
						// enumerated.
						if (MaxCount != null && l.Count >= MaxCount)
							continue;

						l.Add( sample );
					}
				}
			}
		}
		public void AddSamples( IEnumerable<MetricsPercentiles<T>> samples )
		{
			if (samples == null)
				return;

			var l = _Items1;
			if (l != null)
			{
				lock (l)
				{
					foreach (var sample in samples)
					{
						if (MaxCount != null && l.Count >= MaxCount)
							continue;

						l.Add( sample.P0 );
						l.Add( sample.P25 );
						l.Add( sample.P50 );
						l.Add( sample.P75 );
						l.Add( sample.P90 );
						l.Add( sample.P95 );
						l.Add( sample.P99 );
						l.Add( sample.P100 );
					}
				}
			}
		}
		public void AddSamples( IEnumerable<MetricsPercentiles1<T>> samples )
		{
			if (samples == null)
				return;

			var l = _Items1;
			if (l != null)
			{
				lock (l)
				{
					foreach (var sample in samples)
					{
						if (MaxCount != null && l.Count >= MaxCount)
							continue;

						l.Add( sample.P0 );
						l.Add( sample.P50 );
						l.Add( sample.P75 );
						l.Add( sample.P95 );
						l.Add( sample.P100 );
					}
				}
			}
		}
		public MetricsPercentiles<T>? GetPercentiles( Func<T, bool> filter = null )
		{
			var l = _Items1;
			if (_Items2 != null)
				l = _Items2 = Interlocked.Exchange( ref _Items1, _Items2 );

			if (l == null)
				return null;

			var r = default( MetricsPercentiles<T> );
			// An add that fetched the old list before the swap holds this same lock. It therefore
			// lands either before the sort or after the Clear, and in the second case it is
			// counted by a later read.
			lock (l)
			{
				if (filter != null)
					l.FilterWhere( filter );

				if (l.Count == 0)
					return null;

				// Sorting uses the default comparer for T.
				l.Sort();
				var maxIdx = l.Count - 1;
				int idx0 = 0;
				// Math.Round sends halves to the even neighbour. With 11 items, maxIdx is 10, and
				// the indices come out as 0, 2, 5, 8, 9, 10, 10 and 10.
				int idx25 = (int)Math.Round( maxIdx * 0.25 );
				int idx50 = (int)Math.Round( maxIdx * 0.50 );
				int idx75 = (int)Math.Round( maxIdx * 0.75 );
				int idx90 = (int)Math.Round( maxIdx * 0.90 );
				int idx95 = (int)Math.Round( maxIdx * 0.95 );
				int idx99 = (int)Math.Round( maxIdx * 0.99 );
				int idx100 = maxIdx;
				r.P0 = l.TryGetOrDefault( idx0 );
				r.P25 = l.TryGetOrDefault( idx25 );
				r.P50 = l.TryGetOrDefault( idx50 );
				r.P75 = l.TryGetOrDefault( idx75 );
				r.P90 = l.TryGetOrDefault( idx90 );
				r.P95 = l.TryGetOrDefault( idx95 );
				r.P99 = l.TryGetOrDefault( idx99 );
				r.P100 = l.TryGetOrDefault( idx100 );
				// Clearing here means each read covers only the samples added to this list since
				// it was last read.
				l.Clear();
			}
			return r;
		}
		public void Clear()
		{
			var l = _Items1;
			// This swaps buffers the same way GetPercentiles does, so with double buffering it
			// empties the list that was active.
			if (_Items2 != null)
				l = _Items2 = Interlocked.Exchange( ref _Items1, _Items2 );

			if (l != null)
			{
				lock (l)
				{
					if (l.Count > 0)
						l.Clear();
				}
			}
		}

		public MetricsPercentiles1<T>? GetPercentiles1( Func<T, bool> filter = null )
		{
			var p = GetPercentiles( filter );
			if (p == null)
				return null;

			return new MetricsPercentiles1<T>( p.Value );
		}
	}

	[EditorBrowsable(EditorBrowsableState.Never)]
	public static class MetricsPercentilesExtensions
	{
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Boolean IsNegatives( this MetricsPercentiles1<float> v )
		{
			// The result is true only if all five fields are below -1e-7; a single zero or
			// positive field makes it false.
			return v.P0 < -1e-7 && v.P50 < -1e-7 && v.P75 < -1e-7 && v.P95 < -1e-7 && v.P100 < -1e-7;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Boolean IsZeros( this MetricsPercentiles1<float> v )
		{
			return v.P0 == 0 && v.P50 == 0 && v.P75 == 0 && v.P95 == 0 && v.P100 == 0;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Boolean IsPositive( this MetricsPercentiles1<float> v )
		{
			// Unlike IsNegatives, one positive field is enough here.
			return v.P0 > 0 || v.P50 > 0 || v.P75 > 0 || v.P95 > 0 || v.P100 > 0;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<float> Max( this MetricsPercentiles1<float> v1, MetricsPercentiles1<float> v2 )
		{
			return new MetricsPercentiles1<float>()
			{
				P0 = Math.Max( v1.P0, v2.P0 ),
				P50 = Math.Max( v1.P50, v2.P50 ),
				P75 = Math.Max( v1.P75, v2.P75 ),
				P95 = Math.Max( v1.P95, v2.P95 ),
				P100 = Math.Max( v1.P100, v2.P100 )
			};
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<float> Min( this MetricsPercentiles1<float> v1, MetricsPercentiles1<float> v2 )
		{
			return new MetricsPercentiles1<float>()
			{
				P0 = Math.Min( v1.P0, v2.P0 ),
				P50 = Math.Min( v1.P50, v2.P50 ),
				P75 = Math.Min( v1.P75, v2.P75 ),
				P95 = Math.Min( v1.P95, v2.P95 ),
				P100 = Math.Min( v1.P100, v2.P100 )
			};
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<float> Merge( this MetricsPercentiles1<float> v1, MetricsPercentiles1<float> v2, Boolean p0min = true )
		{
			// An all-zero summary counts as empty, so the other summary is returned unchanged.
			if (IsZeros( v1 ))
				return v2;
			if (IsZeros( v2 ))
				return v1;
			// P0 takes the min, or the max when p0min is false. P50 to P95 are averaged, so P50
			// values of 4 and 10 give 7. P100 is the max.
			return new MetricsPercentiles1<float>()
			{
				P0 = p0min ? Math.Min( v1.P0, v2.P0 ) : Math.Max( v1.P0, v2.P0 ),
				P50 = (v1.P50 + v2.P50) / 2f,
				P75 = (v1.P75 + v2.P75) / 2f,
				P95 = (v1.P95 + v2.P95) / 2f,
				P100 = Math.Max( v1.P100, v2.P100 )
			};
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<float> Merge( this IEnumerable<MetricsPercentiles1<float>> source, Boolean p0min = true )
		{
			var r = default( MetricsPercentiles1<float> );

			if (source == null)
				return r;

			// Count() enumerates the source once, and the loop then enumerates it again.
			var count = source.Count();
			if (count == 0)
				return r;

			// P0 and P100 start at infinities that the first item replaces.
			r.P0 = p0min ? float.PositiveInfinity : float.NegativeInfinity;
			r.P100 = float.NegativeInfinity;

			// Each item adds its share, value times 1/count, in double. Three items with P50 of 3,
			// 6 and 9 give 6.
			var cvt = count > 0 ? 1.0 / count : 0.0;
			double p50 = 0, p75 = 0, p95 = 0;
			
			foreach (var item in source)
			{
				r.P0 = p0min ? Math.Min( item.P0, r.P0 ) : Math.Max( item.P0, r.P0 );
				
				p50 += ((float)item.P50) * cvt;
				p75 += ((float)item.P75) * cvt;
				p95 += ((float)item.P95) * cvt;

				r.P100 = Math.Max( item.P100, r.P100 );
			}
			
			r.P50 = (float)p50;
			r.P75 = (float)p75;
			r.P95 = (float)p95;

			return r;
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Boolean IsZeros( this MetricsPercentiles1<uint> v )
		{
			return v.P0 == 0 && v.P50 == 0 && v.P75 == 0 && v.P95 == 0 && v.P100 == 0;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static Boolean IsPositive( this MetricsPercentiles1<uint> v )
		{
			return v.P0 > 0 || v.P50 > 0 || v.P75 > 0 || v.P95 > 0 || v.P100 > 0;
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<uint> Max( this MetricsPercentiles1<uint> v1, MetricsPercentiles1<uint> v2 )
		{
			return new MetricsPercentiles1<uint>()
			{
				P0 = Math.Max( v1.P0, v2.P0 ),
				P50 = Math.Max( v1.P50, v2.P50 ),
				P75 = Math.Max( v1.P75, v2.P75 ),
				P95 = Math.Max( v1.P95, v2.P95 ),
				P100 = Math.Max( v1.P100, v2.P100 )
			};
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<uint> Min( this MetricsPercentiles1<uint> v1, MetricsPercentiles1<uint> v2 )
		{
			return new MetricsPercentiles1<uint>()
			{
				P0 = Math.Min( v1.P0, v2.P0 ),
				P50 = Math.Min( v1.P50, v2.P50 ),
				P75 = Math.Min( v1.P75, v2.P75 ),
				P95 = Math.Min( v1.P95, v2.P95 ),
				P100 = Math.Min( v1.P100, v2.P100 )
			};
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<uint> Merge( this MetricsPercentiles1<uint> v1, MetricsPercentiles1<uint> v2, Boolean p0min = true )
		{
			if (IsZeros(v1)) return v2;
			if (IsZeros(v2)) return v1;
			return new MetricsPercentiles1<uint>()
			{
				P0 = p0min ? Math.Min( v1.P0, v2.P0 ) : Math.Max( v1.P0, v2.P0 ),
				P50 = (v1.P50 + v2.P50) / 2,
				P75 = (v1.P75 + v2.P75) / 2,
				P95 = (v1.P95 + v2.P95) / 2,
				P100 = Math.Max( v1.P100, v2.P100 )
			};
		}
		[EditorBrowsable(EditorBrowsableState.Never)]
		public static MetricsPercentiles1<uint> Merge( this IEnumerable<MetricsPercentiles1<uint>> source, Boolean p0min = true )
		{
			var r = default(MetricsPercentiles1<uint>);

			if (source == null)
				return r;

			var count = source.Count();
			if (count == 0)
				return r;

			// When p0min is false, P0 keeps its default of 0 as the start for Max, and P100 also
			// starts at 0.
			if (p0min)
				r.P0 = uint.MaxValue;

			var cvt = count > 0 ? 1.0 / count : 0.0;
			double p50 = 0, p75 = 0, p95 = 0;
			
			foreach (var item in source)
			{
				r.P0 = p0min ? Math.Min( item.P0, r.P0 ) : Math.Max( item.P0, r.P0 );
				
				p50 += item.P50 * cvt;
				p75 += item.P75 * cvt;
				p95 += item.P95 * cvt;

				r.P100 = Math.Max( item.P100, r.P100 );
			}
			
			// The cast truncates the double average toward zero.
			r.P50 = (uint)p50;
			r.P75 = (uint)p75;
			r.P95 = (uint)p95;

			return r;
		}
	}
	#endregion
}
