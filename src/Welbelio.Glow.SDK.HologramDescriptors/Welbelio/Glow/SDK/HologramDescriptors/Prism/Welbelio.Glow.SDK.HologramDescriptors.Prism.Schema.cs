/*
 * Holds Prism's routing schema and merges another schema into itself. OverwriteWith replaces
 * services by Name and overlays URL rewrite rules, under a lock on this instance. Flags,
 * DefaultService, ReverseProxyJson and DeploymentVersionOverride are left untouched by the merge.
 */
using MessagePack;

namespace Welbelio.Glow.SDK.HologramDescriptors.Prism
{
    [MessagePackObject(false)]
    public sealed class Schema
    {
        [Flags]
        public enum eFlags
        {
            NONE = 0,
        }

        [Key("Services")]
        public List<ServiceDescriptor>? Services { get; set; }

        [Key("UrlRewriteRules")]
        public Dictionary<string, string>? UrlRewriteRules { get; set; }

        [Key("eFlags")]
        public eFlags Flags { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("DefaultService")]
        public string? DefaultService { get; set; }

        [MessagePack.MessagePackFormatter(typeof(MessagePack.Formatters.StringInterningFormatter))]
        [Key("ReverseProxyJson")]
        public string? ReverseProxyJson { get; set; }

        [Key("DeploymentVersionOverride")]
        public ulong? DeploymentVersionOverride { get; set; }

        public void OverwriteWith(Schema? other)
        {
            lock (this)
            {
                if (other == null)
                { 
                    return;
                }

                if (other.Services != null)
                {
                    foreach (ServiceDescriptor? srv in other.Services)
                    {
                        if (srv == null)
                            continue;

                        Services ??= new List<ServiceDescriptor>();

                        // Only the first match is removed, compared case-sensitively. A null Name
                        // matches the first null entry or the first service whose Name is null.
                        ServiceDescriptor? old = Services.FirstOrDefault(s => s?.Name == srv.Name);
                        if (old != null)
                            Services.Remove(old);

                        // The incoming instance itself is appended, so a replaced service moves to
                        // the end: merging [B2, C] into [A, B] gives [A, B2, C].
                        Services.Add(srv);
                    }
                }

                if (other.UrlRewriteRules != null)
                {
                    UrlRewriteRules = UrlRewriteRules ?? new Dictionary<string, string>();
                    foreach (var kvp in other.UrlRewriteRules)
                    {
                        // Keys from other win, and keys found only in this schema are kept.
                        UrlRewriteRules[kvp.Key] = kvp.Value;
                    }
                }
            }
        }
    }
}
