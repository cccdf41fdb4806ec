/*
 * Single-field message type wrapping one secret name; the secrets-provider Get response and Set
 * request both hold lists of it.
 */
using MessagePack;
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider
{
    [MessagePackObject]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public class SecretNameEntry : SafeType
    {
        [Key("Name")]
        public string Name { get; set; }
    }
}
