/*
 * Three explicitly numbered secrets-provider discovery choices; None is 0, the value an unset
 * field of this type holds.
 */
#pragma warning disable 1591

namespace Welbelio.Glow.API.Internal.Lighthouse.SPChannelMessages.qSpace.Manage.Configs.SecretsProvider
{
    using global::System.ComponentModel;


    [EditorBrowsable(EditorBrowsableState.Never)]
    public enum DiscoveryMethods
    {
        None = 0,
        Manual = 1,
        ListKeys = 2,
    }
}
