/*
 * Interface of counters and percentile figures shared by metric rows: request counts, tallies of
 * response status codes, and P0 to P100 figures for both request durations and database query
 * durations.
 */
namespace Welbelio.Glow.Lighthouse.MetricsDatabase
{
	public interface IMetricEntry_Common
	{
		public ulong RequestCount { get; set; }
		public ulong IncomingRequestCount { get; set; }

		/// <summary>
		/// P0 and P100 are the minimum and the maximum, and P50 is the median.
		/// </summary>
		public uint RequestDuration_P0 { get; set; }
		public uint RequestDuration_P50 { get; set; }
		public uint RequestDuration_P75 { get; set; }
		public uint RequestDuration_P95 { get; set; }
		public uint RequestDuration_P100 { get; set; }

		/// <summary>
		/// Each status-code bucket is a separate ulong counter.
		/// </summary>
		public ulong ResponseStatusCodes_000 { get; set; }
		public ulong ResponseStatusCodes_2xx { get; set; }
		public ulong ResponseStatusCodes_4xx { get; set; }
		public ulong ResponseStatusCodes_5xx { get; set; }

		public uint DBQueryDuration_P0 { get; set; }
		public uint DBQueryDuration_P50 { get; set; }
		public uint DBQueryDuration_P75 { get; set; }
		public uint DBQueryDuration_P95 { get; set; }
		public uint DBQueryDuration_P100 { get; set; }
	}
}
