/*
 * Exposes a service descriptor's configuration entries to Microsoft.Extensions.Configuration. The
 * source creates one provider in its constructor and returns that same instance from every Build
 * call. The provider's constructor flattens the entry tree into a lookup keyed by colon-joined
 * paths, expanding entries whose Value holds JSON object or array text into child members.
 * GetChildKeys then answers from that tree, and TryGet reads from the lookup.
 */
using System.Diagnostics.CodeAnalysis;
using System.Text.Json;
using Microsoft.Extensions.Configuration;
using Welbelio.Glow.SDK;
using Welbelio.Glow.SDK.Firefly;
using Welbelio.Glow.SDK.HologramDescriptors.Firefly;
using Welbelio.Glow.SDK.Photons;

using ServiceDescriptor = Welbelio.Glow.SDK.HologramDescriptors.Firefly.ServiceDescriptor;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet {
    internal sealed class HologramConfigurationSource : IConfigurationSource {
        private readonly HologramConfigurationProvider _provider;

        public HologramConfigurationSource(ServiceDescriptor serviceDescriptor) {
            _provider = new HologramConfigurationProvider(this, serviceDescriptor);
        }

        public IConfigurationProvider Build(IConfigurationBuilder builder) {
            return _provider;
        }
    }

    internal sealed class HologramConfigurationProvider : ConfigurationProvider {
        private readonly HologramConfigurationSource parent;
        private readonly ServiceDescriptor serviceDescriptor;
        private readonly Dictionary<string, ConfigEntry> lookup = new();

        public HologramConfigurationProvider(HologramConfigurationSource parent, ServiceDescriptor serviceDescriptor) {
            this.parent = parent;
            this.serviceDescriptor = serviceDescriptor;
            if (serviceDescriptor?.Configurations != null) {
                foreach (var entry in serviceDescriptor.Configurations) {
                    traverseEntry(null, entry.Value, lookup);
                }
            }

            // An entry without a MemberName is skipped together with everything below it, and a
            // later entry with the same path replaces an earlier one in the lookup. Worked case: a
            // non-direct entry "Db" with Value {"Hosts":["a","b"],"Port":5} yields the keys Db,
            // Db:Hosts, Db:Hosts:0, Db:Hosts:1 and Db:Port, because Hosts keeps its array text as
            // Value and is expanded again on recursion.
            void traverseEntry(string? fullPrefix, ConfigEntry entry, Dictionary<string, ConfigEntry> values) {
                if (entry.MemberName == null)
                    return;
                string currentKey = fullPrefix != null ? (fullPrefix + ":" + entry.MemberName) : (entry.MemberName ?? "");
                // Only direct values become readable keys. Object and array entries are stored
                // too, but appear only as parents in GetChildKeys.
                values[currentKey] = entry;
                if (!entry.IsDirectValue && !string.IsNullOrWhiteSpace(entry.Value)) {
                    try {
                        // Members is created before parsing, so it is non-null even when the JSON
                        // fails. The descriptor's ConfigEntry objects are changed in place.
                        entry.Members = entry.Members ?? new Dictionary<string, ConfigEntry>();
                        JsonElement jvalue = entry.Value.FromJSON<JsonElement>();
                        if (jvalue.ValueKind == JsonValueKind.Object) {
                            foreach (var jproperty in jvalue.EnumerateObject()) {
                                // A member that already exists under this name is kept, and the
                                // JSON property is ignored for it.
                                if (!entry.Members.ContainsKey(jproperty.Name)) {
                                    ConfigEntry member = new ConfigEntry() {
                                        MemberName = jproperty.Name,
                                        IsDirectValue = jproperty.Value.ValueKind != JsonValueKind.Array && jproperty.Value.ValueKind != JsonValueKind.Object,
                                        Value = jproperty.Value.ToString()
                                    };
                                    entry.Members[jproperty.Name] = member;
                                }
                            }
                        }
                        else if (jvalue.ValueKind == JsonValueKind.Array) {
                            for (int i = 0, c = jvalue.GetArrayLength(); i < c; ++i) {
                                // Array elements are keyed by their index text, giving paths such
                                // as Hosts:0.
                                string membername = i.ToString();
                                var jon = jvalue[i];
                                if(!entry.Members.ContainsKey(membername)) {
                                    ConfigEntry member = new ConfigEntry() {
                                        MemberName = membername,
                                        IsDirectValue = jon.ValueKind != JsonValueKind.Array && jon.ValueKind != JsonValueKind.Object,
                                        Value = jon.ToString()
                                    };
                                    entry.Members[membername] = member;
                                }
                            }
                        }
                    }
                    catch { }
                }
                if (entry.Members != null) {
                    foreach (ConfigEntry member in entry.Members.Values) {
                        if (member is not null)
                            traverseEntry(currentKey, member, values);
                    }
                }
            }
        }

        public override IEnumerable<string> GetChildKeys(
            IEnumerable<string> earlierKeys,
            string? parentPath) {

            // A null parentPath means the root, whose children are the keys of the descriptor's
            // Configurations dictionary. Deeper paths are looked up in the flattened table, and
            // their member names are appended to earlierKeys.
            var parent =
                parentPath == null
                    ? serviceDescriptor?.Configurations
                    : lookup.TryGetOrDefault(parentPath)?.Members;
            if (parent != null)
                return earlierKeys.Concat(parent.Keys);
            else
                return earlierKeys;
        }

        public override bool TryGet(string key, out string? value) {
            value = null;
            ConfigEntry? entry = null;
            // A direct entry whose Value is null is also reported as absent. In the example above,
            // TryGet("Db:Port") returns "5", since JsonElement.ToString gives a number's raw text.
            if (!lookup.TryGetValue(key, out entry) || entry == null || !entry.IsDirectValue)
                return false;
            if (entry.Value == null)
                return false;
            value = entry.Value;
            return true;
        }
    }
}
