/*
 * Request and response pair for reading the secrets-provider configuration. The empty request
 * names the operation by its type alone. The response carries the provider and discovery-method
 * enums, the vault, region and prefix strings, the auto-prefix switch and a list of secret name
 * entries.
 */
using MessagePack;
using System.Collections.Generic;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider.Get
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class Request : SafeType
    {
        public Request()
        {
        }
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

        [Key("SecretsProvider")]
        public SecretsProviders SecretsProvider { get; set; }

        [Key("DiscoveryMethod")]
        public DiscoveryMethods DiscoveryMethod { get; set; }

        [Key("KeyVault")]
        public string KeyVault { get; set; }

        [Key("Region")]
        public string Region { get; set; }

        [Key("Prefix")]
        public string Prefix { get; set; }

        [Key("AutoPrefix")]
        public bool AutoPrefix { get; set; }

        /// <summary>
        /// Each entry wraps a single name in its own SecretNameEntry object, the same type the Set
        /// request uses.
        /// </summary>
        [Key("SecretNames")]
        public List<SecretNameEntry> SecretNames { get; set; }
    }
}
