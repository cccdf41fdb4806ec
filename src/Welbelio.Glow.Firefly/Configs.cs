/*
 * Holds mutable settings with defaults that System.Text.Json can read and write. Several string
 * defaults embed %Name% tokens that name other settings, so ServicePersistentDataDir and
 * ServiceLogFilesDir build on DataPath.
 */
using Welbelio.Glow.API.Internal;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Firefly
{
    [Obfuscation(Exclude = true)]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Configs
    {

        public bool IsEphemeral { get; set; } = false;


        public string EntitySeed { get; set; } = null;
        /// <summary>
        /// The default is a token that names EntitySeed, which itself defaults to null.
        /// </summary>
        public string EntityId { get; set; } = "%Hash(EntitySeed)%";

        /// <summary>
        /// Nullable, so an unset value stays distinct from an explicit false.
        /// </summary>
        public bool? IsP2PEnabled { get; set; }

        public SecretsProviderInfo SecretsProvider { get; set; }

        public string DataPath { get; set; } = "%Home%/.welbelio/glow/firefly";

        public string KaleidoscopeConnectionString { get; set; } = $"Host=auto";

        public Dictionary<string, QuantumSpaceOptions> QuantumSpaces { get; set; }

        public string QuantumSpace { get; set; }

        public string ServiceName { get; set; } = null;

        public string ServiceGroup { get; set; } = null;
        /// <summary>
        /// Both the single-name and set forms exist and both default to null.
        /// </summary>
        public HashSet<string> ServiceGroups { get; set; } = null;

        public string EntityGroup { get; set; } = null;
        public HashSet<string> EntityGroups { get; set; } = null;
        public bool Telemetry { get; set; } = true;

        /// <summary>
        /// The converter reads and writes the enum by name, such as "Normal", instead of its
        /// number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ProcessPriorityClass ProcessPriority { get; set; } = ProcessPriorityClass.Normal;

        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ProcessPriorityClass ServiceProcessPriority { get; set; } = ProcessPriorityClass.Normal;

        public string ServicePersistentDataDir { get; set; } = "%DataPath%/data/%QuantumSpaceId%/%Service%";

        public string ServiceLogFilesDir { get; set; } = "%DataPath%/logs/%QuantumSpaceId%/%Service%";

        public int LogFiles { get; set; } = 10;
        public bool RedirectServiceOutput { get; set; } = false;

        public string EntityAuthKey { get; set; }
    }
}
