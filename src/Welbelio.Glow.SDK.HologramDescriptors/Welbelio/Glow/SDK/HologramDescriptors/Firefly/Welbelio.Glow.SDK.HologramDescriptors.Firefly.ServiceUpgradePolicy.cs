/*
 * Chooses an upgrade method, stored as a byte-backed enum where 0 is Basic, plus optional hold and
 * backoff seconds that stay null unless set.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public class ServiceUpgradePolicy
    {
        public const int DefaulHoldTime = 600; // seconds
        public const int DefaulBackoffTime = 300; // seconds

        [Key("UpgradeMethod")]
        public ServiceUpgradeMethods UpgradeMethod { get; set; }

        [Key("HoldTime")]
        public int? HoldTime { get; set; }

        [Key("BackoffTime")]
        public int? BackoffTime { get; set; }
    }
}
