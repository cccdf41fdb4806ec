/*
 * Request and response pair for saving the secrets-provider configuration. The request mirrors the
 * Get response's configuration fields under the same keys, though in a different order. The
 * response returns only outcome flags and a message.
 */
using MessagePack;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Set
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Request : SafeType
    {
        [Key("SecretsProvider")]
        public SecretsProviders SecretsProvider { get; set; }

        [Key("KeyVault")]
        public string KeyVault { get; set; }

        [Key("Region")]
        public string Region { get; set; }

        /// <summary>
        /// Declared after Region here but before KeyVault in the Get response; with string keys the
        /// values are matched by name, so member order does not affect what peers read.
        /// </summary>
        [Key("DiscoveryMethod")]
        public DiscoveryMethods DiscoveryMethod { get; set; }

        [Key("Prefix")]
        public string Prefix { get; set; }

        [Key("AutoPrefix")]
        public bool AutoPrefix { get; set; }

        [Key("SecretNames")]
        public List<SecretNameEntry> SecretNames { get; set; }
    }

    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Response : SafeType
    {
        [Key("IsSuccess")]
        public bool IsSuccess { get; set; }
        [Key("IsPermissionDenied")]
        public bool IsPermissionDenied { get; set; }
        [Key("Message")]
        public string Message { get; set; }
    }
}
