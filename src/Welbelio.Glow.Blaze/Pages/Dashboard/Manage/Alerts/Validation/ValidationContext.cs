/*
 * Holds the data an alert expression is validated against. Quantum Spaces are keyed by a long id
 * and runtime entities by a string id, and each carries lists of metrics samples. Quantum Space
 * samples wrap most gauges in MetricsPercentiles1 and count with ulong. Entity samples use plain
 * floats and uint counters instead. Ids and back-pointers are excluded from JSON and are filled
 * from the dictionary keys by ValidationContextBuilder.Wire, which must run after building or
 * deserializing a context.
 */
using Welbelio.Glow.API.Internal;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Blaze.Pages.Dashboard.Manage.Alerts.Validation
{
    public class ValidationContext
	{
		/// <summary>
		/// Control-plane model of Quantum Spaces with accumulated QuantumSpace and Services metric logs.
		/// </summary>
		public Dictionary<long, QuantumSpaceInfo> QuantumSpaces { get; set; } = new();
		/// <summary>
		/// The key is the entity id. The entry's own Id is not serialized and is copied from this
		/// key by Wire.
		/// </summary>
		public Dictionary<string, EntityManager.EntityRuntimeInfo> Entities { get; set; } = new();
	}

	/// <summary>
	/// Alert as seen by the expression environment. Has a pointer back to the Quantum Space (may be null if alert not assigned to any QS).
	/// </summary>
	public class Alert
	{
		public long? QuantumSpaceId { get; set; }
	}

	/// <summary>
	/// Services are keyed by service name, and each service's Name and QuantumSpace are set from
	/// that key and this object by Wire.
	/// </summary>
	public class QuantumSpaceInfo
	{
		/// <summary>
		/// Excluded from JSON because the dictionary key already carries it, for example key 2
		/// gives Id 2 once wired.
		/// </summary>
		[JsonIgnore]
		public long Id { get; set; }
		public string Name { get; set; }
		public List<MetricsSample> MetricsLog { get; set; } = new();
		public Dictionary<string, ServiceInfo> Services { get; set; } = new();
		/// <summary>
		/// Not serialized and rebuilt by Wire from Services. Each entry shares the service's
		/// MetricsLog list rather than holding a separate one.
		/// </summary>
		[JsonIgnore]
		public Dictionary<string, ServiceMetricInfo> ServiceMetricsLog { get; set; } = new();

		public struct MetricsSample
		{
			public DateTime Timestamp { get; set; }

			public MetricsPercentiles1<float> Health { get; set; }

			public MetricsPercentiles1<float> CPU_Usage { get; set; }
			public MetricsPercentiles1<float> Memory_Usage { get; set; }
			public MetricsPercentiles1<UInt32> Memory_Used_MB { get; set; } // in MB
			public MetricsPercentiles1<float> Disk_Free { get; set; }
			public MetricsPercentiles1<float> Disk_Usage { get; set; }

			public ulong RequestCount { get; set; }
			public ulong IncomingRequestCount { get; set; }
			public MetricsPercentiles1<UInt32> RequestDuration { get; set; }

			public ulong ResponseStatusCodes_000 { get; set; }
			public ulong ResponseStatusCodes_2xx { get; set; }
			public ulong ResponseStatusCodes_4xx { get; set; }
			public ulong ResponseStatusCodes_5xx { get; set; }

			public ulong NetworkTx { get; set; }
			public ulong NetworkRx { get; set; }

			public ulong ConnectedClients { get; set; }
			public ulong ConnectedPushHubClients { get; set; }
		}

		public class ServiceInfo
		{
			/// <summary>
			/// Ignoring this back-pointer keeps serialization from looping through QuantumSpace,
			/// Services and back to QuantumSpace.
			/// </summary>
			[JsonIgnore]
			public QuantumSpaceInfo QuantumSpace { get; set; }
			[JsonIgnore]
			public string Name { get; set; }
			public List<MetricsSample> MetricsLog { get; set; } = new();
		}


		public class ServiceMetricInfo
		{
			public List<MetricsSample> MetricsLog { get; set; } = new();
		}
	}


	public class EntityManager
	{
		public struct MetricsSample
		{
			public bool IsValid { get; set; }
			public DateTime Timestamp { get; set; }
			public float Health { get; set; }

			public float CPU_Usage { get; set; }
			public float Memory_Usage { get; set; }
			public uint Memory_Used_MB { get; set; } // in MB
			public float Disk_Free { get; set; }
			public float Disk_Usage { get; set; }

			public uint RequestCount { get; set; }
			public MetricsPercentiles1<uint> RequestDuration { get; set; }

			public uint ResponseStatusCodes_000 { get; set; }
			public uint ResponseStatusCodes_2xx { get; set; }
			public uint ResponseStatusCodes_4xx { get; set; }
			public uint ResponseStatusCodes_5xx { get; set; }

			public uint NetworkTx { get; set; }
			public uint NetworkRx { get; set; }

			public uint ConnectedClients { get; set; }
			public uint ConnectedPushHubClients { get; set; }

		}

		/// <summary>
		/// Wire sets Id from the Entities key but does not visit the nested QuantumSpaces, so Ids
		/// and service links there stay as deserialized.
		/// </summary>
		public class EntityRuntimeInfo
		{
			[JsonIgnore]
			public string Id { get; set; }
			public List<MetricsSample> MetricsLog { get; set; } = new();
			public Dictionary<string, QuantumSpaceInfo> QuantumSpaces { get; set; } = new();
		}
	}
}
