/*
 * Request and response carrying the summary figures for a quantum space widget. The response holds
 * counts for each resource kind, job counts per status, and three per-day job series.
 */
using System.ComponentModel;
using MessagePack;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.App.GetWidgetData
{
    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Request : SafeType
    {
        public long QuantumSpace { get; set; }
    }

    [MessagePackObject(true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        public bool IsSuccess { get; set; }
        public bool IsPermissionDenied { get; set; }
        public string? Message { get; set; }


        /// <summary>
        /// Counts per resource kind, each a single int that is zero when unset.
        /// </summary>
        public int Mutexes { get; set; }
        public int JobQueues { get; set; }
        public int Caches { get; set; }
        public int FeatureFlaqs { get; set; }
        public int StateMachineBuckets { get; set; }

        /// <summary>
        /// Per-status job totals as single integers, separate from the daily arrays below.
        /// </summary>
        public int Jobs_Pending { get; set; }
        public int Jobs_Faulted { get; set; }
        public int Jobs_Failed { get; set; }
        public int Jobs_Canceled { get; set; }
        public int Jobs_Completed { get; set; }
        public int Jobs_Running { get; set; }
        public int Jobs_Scheduled { get; set; }

        /// <summary>
        /// The three daily series are plain int arrays with no declared length, and they are null
        /// on a new Response until assigned.
        /// </summary>
        public int[] Jobs_Added_Daily { get; set; }
        public int[] Jobs_Completed_Daily { get; set; }
        public int[] Jobs_Failed_Daily { get; set; }
    }
}
