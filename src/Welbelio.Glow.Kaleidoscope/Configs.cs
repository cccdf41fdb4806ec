/*
 * Holds the broker's settings as a mutable class that JSON serialization can fill in; the property
 * initializers supply the defaults for any value missing from the input.
 */
using Welbelio.Glow.API.Internal;
using Welbelio.SPChannel;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Kaleidoscope
{
    [Obfuscation(Exclude = true)]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    public sealed class Configs
    {
        /// <summary>
        /// Percent-delimited tokens here and in EntityId are stored as plain text, and nothing in
        /// this class expands them.
        /// </summary>
        public string DataPath { get; set; } = "%Home%/.welbelio/glow/kaleidoscope";
        public bool Telemetry { get; set; } = true;
        public bool IsEphemeral { get; set; } = false;
        public string EntityId { get; set; } = "%Hash(EntitySeed)%";
        public string EntitySeed { get; set; } = null;
        public bool UseAutoDiscoveryServices { get; set; } = true;
        public bool AllowClientP2P { get; set; } = true;
        public bool AllowUnauthenticatedClient { get; set; } = false;
        public string EntityAuthKey { get; set; } = null;

        /// <summary>
        /// Serialized as the enum member name, such as AboveNormal, rather than as its number.
        /// </summary>
        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ProcessPriorityClass ProcessPriority { get; set; } = ProcessPriorityClass.AboveNormal;

        public SecretsProviderInfo SecretsProvider { get; set; } = null;

        public bool RestartWhenLocalConnectionLost { get; set; } = false;

        public List<string> ClusterNodes { get; set; } = null;

        /// <summary>
        /// Address the client listener binds to (for example 127.0.0.1); all addresses when empty.
        /// </summary>
        public string ListenAddress { get; set; } = null;
    }
}
