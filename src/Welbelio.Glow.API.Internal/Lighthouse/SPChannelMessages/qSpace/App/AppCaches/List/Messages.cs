using MessagePack;
using Welbelio.Glow.SDK;
using System.ComponentModel;
namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.AppCaches.List;
/// <summary>
/// Lists all Applications's configured Cache
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Request : SafeType
{
    /// <summary>
	/// Restricts which caches are matched based on the scope in which they are defined
	/// </summary>
    [Key(nameof(Scope))]
    public GlowAppScope Scope { get; set; }

    /// <summary>
	/// Restrics the application's status only for the specific service. 
	/// </summary>
    [Key(nameof(ForService))]
    public string ForService { get; set; }

    /// <summary>
	/// Whether to include in the response service names that have cache
	/// </summary>
    [Key(nameof(GetServicesWithCaches))]
    public bool GetServicesWithCaches { get; set; }

    /// <summary>
    /// Number of history samples of performance to return
    /// </summary>
    [Key(nameof(MetricsSamples))]
    public int MetricsSamples { get; set; }
}

/// <summary>
/// Answer to the cache List. Services is filled only when GetServicesWithCaches was set.
/// </summary>
[MessagePackObject]
[EditorBrowsable(EditorBrowsableState.Never)]
public sealed class Response : SafeType
{
    /// <summary>
	/// Whether the operation was successfull. Does not mean that the operation was executed, check <see cref="IsPermissionDenied"/> 
	/// </summary>
    [Key(nameof(IsSuccess))]
    public bool IsSuccess { get; set; }
	/// <summary>
	/// Whether there is not enough permissions to execute the operation
	/// </summary>
    [Key(nameof(IsPermissionDenied))]
    public bool IsPermissionDenied { get; set; }
    /// <summary>
    /// Optional message, usually used if <see cref="IsSuccess"/> and <see cref="IsPermissionDenied"/> are both false
    /// </summary>
    [Key(nameof(Message))]
    public string Message { get; set; }
    /// <summary>
    /// Metrics history for each cache is limited by Request.MetricsSamples.
    /// </summary>
    [Key(nameof(Caches))]
    public List<AppCacheDescriptor> Caches { get; set; }
    [Key(nameof(Services))]
    public List<ServiceInfoDescriptor> Services { get; set; }

    /// <summary>
    /// One configured cache. Its Id is the CacheId that the entry and delete requests take.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class AppCacheDescriptor : SafeType
    {
        [Key(nameof(Id))]
        public long Id { get; set; }

        [Key(nameof(Name))]
        public string Name { get; set; }

        [Key(nameof(Scope))]
        public GlowAppScope Scope { get; set; }

        [Key(nameof(Description))]
        public string Description { get; set; }

        [Key(nameof(MetricsLog))]
        public List<MetricsSample> MetricsLog { get; set; }

        /// <summary>
        /// Integer-keyed struct written as an array. Append new fields with new numbers only.
        /// </summary>
        [MessagePackObject]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public struct MetricsSample
        {
            [Key(0)]
            public DateTime Timestamp { get; set; }
            /// <summary>
            /// Counters are unsigned 64-bit, so subtract one sample from another only when the
            /// later one is not smaller.
            /// </summary>
            [Key(1)]
            public ulong Writes { get; set; }
            [Key(2)]
            public ulong Reads { get; set; }
            [Key(3)]
            public ulong DataRead { get; set; }
            [Key(4)]
            public ulong DataWrite { get; set; }
        }
    }

    /// <summary>
    /// Service names that own caches, for filtering by ForService.
    /// </summary>
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class ServiceInfoDescriptor : SafeType
    {
        [Key(nameof(Name))]
        public string Name { get; set; }
    }
}
