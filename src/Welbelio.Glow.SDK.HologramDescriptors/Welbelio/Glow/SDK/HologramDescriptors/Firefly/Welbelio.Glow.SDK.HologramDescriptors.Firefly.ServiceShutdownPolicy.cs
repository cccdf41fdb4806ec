/*
 * Holds optional shutdown timeouts. The constants give values in seconds, but the properties are
 * nullable with no initializer, so an unset timeout deserializes as null and the constants are not
 * applied here.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Firefly
{
    [MessagePackObject(false)]
    public class ServiceShutdownPolicy
    {
        public const int DefaulTimeout = 600; // seconds
        public const int DefaulHostedServiceTimeout = 300; // seconds
        public const int DefaultActionDispatcherTimeout = 300; // seconds

        [Key("Timeout")]
        public int? Timeout { get; set; }

        [Key("HostedServiceTimeout")]
        public int? HostedServiceTimeout { get; set; }

        [Key("ActionDispatcherTimeout")]
        public int? ActionDispatcherTimeout { get; set; }
    }
}
