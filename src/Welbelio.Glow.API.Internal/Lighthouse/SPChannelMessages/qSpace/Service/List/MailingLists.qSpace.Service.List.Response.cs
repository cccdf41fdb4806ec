/*
 * Service list reply: status fields plus a list of ServiceDescriptor entries. Each entry holds
 * identity, deployment data, flags, group descriptors and a log of metrics samples. Descriptors
 * and groups use string keys and are written as maps. ServiceMetricsSample is a struct with
 * integer keys 0 to 19, written as a fixed-order array that stores no key names for each sample.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Service.List;

[global::MessagePack.MessagePackObject]
[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
	[global::MessagePack.Key("IsSuccess")]
	public bool IsSuccess { get; set; } = default!;


	[global::MessagePack.Key("IsPermissionDenied")]
	public bool IsPermissionDenied { get; set; } = default!;


	[global::MessagePack.Key("Message")]
	public string Message { get; set; } = default!;


	[global::MessagePack.Key("Services")]
	public List<Response.ServiceDescriptor> Services { get; set; } = default!;


	[global::MessagePack.MessagePackObject]
	[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
	public sealed class ServiceDescriptor : SafeType
	{
		[global::MessagePack.Key("Id")]
		public long Id { get; set; } = default!;


		[global::MessagePack.Key("Name")]
		public string Name { get; set; } = default!;


		[global::MessagePack.Key("DeploymentId")]
		public long DeploymentId { get; set; } = default!;


		/// <summary>
		/// An unsigned 64-bit value, unlike the signed long Id and DeploymentId beside it.
		/// </summary>
		[global::MessagePack.Key("DeploymentVersion")]
		public ulong DeploymentVersion { get; set; } = default!;


		[global::MessagePack.Key("Flags")]
		public ServiceDescriptor.eFlags Flags { get; set; } = default!;


		[global::MessagePack.Key("ServiceGroups")]
		public List<ServiceDescriptor.ServiceGroupDescriptor> ServiceGroups { get; set; } = default!;


		/// <summary>
		/// Null unless the sender fills it, like ServiceGroups, so a reader should check both lists
		/// before using them.
		/// </summary>
		[global::MessagePack.Key("MetricsLog")]
		public List<ServiceDescriptor.ServiceMetricsSample> MetricsLog { get; set; } = default!;


		/// <summary>
		/// The bits combine: IsEnabled | IsQSpaceDisabled is 1 | 4 = 5. Test each bit with a
		/// bitwise AND or HasFlag rather than with equality, because 5 equals neither member.
		/// </summary>
		[global::System.Flags]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public enum eFlags
		{
			None = 0,
			IsEnabled = 1,
			IsDefault = 1 << 1,
			IsQSpaceDisabled = 1 << 2,
		}

		[global::MessagePack.MessagePackObject]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public sealed class ServiceGroupDescriptor
		{
			[global::MessagePack.Key("Id")]
			public long Id { get; set; } = default!;


			[global::MessagePack.Key("Name")]
			public string Name { get; set; } = default!;


			[global::MessagePack.Key("Description")]
			public string Description { get; set; } = default!;
		}

		/// <summary>
		/// A struct, so reading an element of MetricsLog yields a copy. Assigning
		/// MetricsLog[i].CPU_Usage does not compile, and a change has to write back the whole
		/// sample.
		/// </summary>
		[global::MessagePack.MessagePackObject]
		[global::System.ComponentModel.EditorBrowsable(global::System.ComponentModel.EditorBrowsableState.Never)]
		public struct ServiceMetricsSample
		{
			/// <summary>
			/// Integer keys fix the array order. A new metric has to take key 20 or above, and no
			/// existing number may move.
			/// </summary>
			[global::MessagePack.Key(0)]
			public Welbelio.Glow.SDK.EntityTypes EntityTypes { get; set; }


			[global::MessagePack.Key(1)]
			public DateTime Timestamp { get; set; }


			/// <summary>
			/// MetricsPercentiles1 is generic over its value type. It is float for Health and the
			/// usage and disk readings, and uint for MemoryUsed_MB, RequestDuration and
			/// DBQueryDuration.
			/// </summary>
			[global::MessagePack.Key(2)]
			public Welbelio.MetricsPercentiles1<float> Health { get; set; }


			[global::MessagePack.Key(3)]
			public Welbelio.MetricsPercentiles1<float> CPU_Usage { get; set; }


			[global::MessagePack.Key(4)]
			public Welbelio.MetricsPercentiles1<float> Memory_Usage { get; set; }


			[global::MessagePack.Key(5)]
			public Welbelio.MetricsPercentiles1<uint> MemoryUsed_MB { get; set; }


			[global::MessagePack.Key(6)]
			public Welbelio.MetricsPercentiles1<float> Disk_Free { get; set; }


			[global::MessagePack.Key(7)]
			public Welbelio.MetricsPercentiles1<float> Disk_Usage { get; set; }


			[global::MessagePack.Key(8)]
			public ulong RequestCount { get; set; }


			[global::MessagePack.Key(9)]
			public ulong IncomingRequestCount { get; set; }


			[global::MessagePack.Key(10)]
			public Welbelio.MetricsPercentiles1<uint> RequestDuration { get; set; }


			/// <summary>
			/// Counters for the buckets 000, 2xx, 4xx and 5xx; the struct has no counter for 1xx or
			/// 3xx.
			/// </summary>
			[global::MessagePack.Key(11)]
			public ulong ResponseStatusCodes_000 { get; set; }


			[global::MessagePack.Key(12)]
			public ulong ResponseStatusCodes_2xx { get; set; }


			[global::MessagePack.Key(13)]
			public ulong ResponseStatusCodes_4xx { get; set; }


			[global::MessagePack.Key(14)]
			public ulong ResponseStatusCodes_5xx { get; set; }


			[global::MessagePack.Key(15)]
			public Welbelio.MetricsPercentiles1<uint> DBQueryDuration { get; set; }


			/// <summary>
			/// NetworkTx and NetworkRx are plain ulong totals with no percentile breakdown, unlike
			/// the fields typed as MetricsPercentiles1.
			/// </summary>
			[global::MessagePack.Key(16)]
			public ulong NetworkTx { get; set; }


			[global::MessagePack.Key(17)]
			public ulong NetworkRx { get; set; }


			[global::MessagePack.Key(18)]
			public ulong ConnectedClients { get; set; }


			[global::MessagePack.Key(19)]
			public ulong ConnectedPushHubClients { get; set; }
		}
	}
}
