using Welbelio.Glow.API.Internal;
using Welbelio.Glow.API.Internal.Lighthouse;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Reflection;
using System.Text.Json.Serialization;
using Welbelio.Glow.SDK;

namespace Welbelio.Glow.Lighthouse
{
    /// <summary>
    /// Lighthouse settings, bound from configs.json, /etc/welbelio/glow/lighthouse, the user's
    /// AppData folder, LIGHTHOUSE_ environment variables and arguments (Program.StartAsync), or
    /// handed in by Reactor.
    /// </summary>
    [Obfuscation(Exclude = true)]
    [Obfuscation(Exclude = true, ApplyToMembers = true)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public sealed class Configs
    {
        public string DataPath { get; set; } = "%Home%/.welbelio/glow/lighthouse";

        public string EntitySeed { get; set; } = null;
        public string EntityId { get; set; } = "%Hash(EntitySeed)%";
        public string EntityAuthKey { get; set; }
        public string PrivateKey { get; set; }

        [JsonConverter(typeof(JsonStringEnumConverter))]
        public LighthouseMode LighthouseMode { get; set; } = LighthouseMode.Primary;
        public bool IsEphemeral { get; set; } = false;
        /// <summary>Seconds to wait before starting.</summary>
        public int StartDelay { get; set; } = 0;

        [JsonConverter(typeof(JsonStringEnumConverter))]
        public ProcessPriorityClass ProcessPriority { get; set; } = ProcessPriorityClass.Normal;
        public bool Telemetry { get; set; } = true;
        public SecretsProviderInfo SecretsProvider { get; set; }

        /// <summary>When set, overrides the Provider of all four databases.</summary>
        public string DefaultDatabaseProvider { get; set; }
        public DatabaseInfo MainDatabase { get; set; } = new DatabaseInfo { Provider = "Sqlite", ConnectionString = "Data Source=%DataPath%/main.db" };
        public DatabaseInfo LoggingDatabase { get; set; } = new DatabaseInfo { Provider = "Sqlite", ConnectionString = "Data Source=%DataPath%/logging.db" };
        public DatabaseInfo MetricsDatabase { get; set; } = new DatabaseInfo { Provider = "Sqlite", ConnectionString = "Data Source=%DataPath%/metrics.db" };
        public DatabaseInfo AppDataDatabase { get; set; } = new DatabaseInfo { Provider = "Sqlite", ConnectionString = "Data Source=%DataPath%/appdata.db" };

        public WebUIInfo WebUI { get; set; } = new WebUIInfo();

        public string KaleidoscopeConnectionString { get; set; } = $"Host=auto";
        public bool? IsP2PEnabled { get; set; }
        public bool AllowOnlyLocalConnections { get; set; } = false;
        public bool AllowOnlyIntranetConnections { get; set; } = false;
        public SecurityInfo Security { get; set; } = new SecurityInfo();

        public DefaultUserInfo DefaultUser { get; set; }
        public InitInfo Init { get; set; }
        public bool ExposeRootUser { get; set; }

        public class DatabaseInfo
        {
            /// <summary>Sqlite, MySql, MSSQL or PostgreSQL (case-insensitive).</summary>
            public string Provider { get; set; }
            public string ConnectionString { get; set; }
            /// <summary>Sqlite only: the file is deleted above this size; 0 takes the default size
            /// for that database, a negative value turns the check off.</summary>
            public int AutoDeleteFileSizeThresholdGB { get; set; }
            public bool DisableBulkOperations { get; set; }
        }

        public class WebUIInfo
        {
            public bool IsEnabled { get; set; } = true;
            /// <summary>Null uses the default port 15001.</summary>
            public List<int> HttpPort { get; set; }
            /// <summary>Null uses the default port 15002.</summary>
            public List<int> HttpsPort { get; set; }
            public string PfxCertificate { get; set; }
            public string PfxPassword { get; set; }
            public string SystemCertificateName { get; set; }
            public bool TestPortIsOpen { get; set; } = true;
            public bool RedirectToHTTPS { get; set; }
            public HashSet<string> AllowedIPs { get; set; }
        }

        public class SecurityInfo
        {
            public bool AcceptOnlyLocalhost { get; set; }
            public bool AcceptOnlyLocalhostPrism { get; set; }
        }

        public class DefaultUserInfo
        {
            public string Username { get; set; }
            public string Password { get; set; }
            public string AllowedIP { get; set; }
            public string SshKey { get; set; }
            public string Email { get; set; }
            public string Name { get; set; }
            public string Description { get; set; }
        }

        public class InitInfo
        {
            public List<EntityGroupInfo> EntityGroups { get; set; }
            public List<QuantumSpaceInitInfo> QuantumSpaces { get; set; }
        }

        public class EntityGroupInfo
        {
            public string Name { get; set; }
            public string Description { get; set; }
        }

        public class ServiceGroupInfo
        {
            public string Name { get; set; }
            public string Description { get; set; }
        }

        public class DomainInfo
        {
            public string Domain { get; set; }
            public bool GenerateDevCertificate { get; set; }
        }

        public class QuantumSpaceInitInfo
        {
            public string Name { get; set; }
            [JsonConverter(typeof(JsonStringEnumConverter))]
            public QuantumSpaceTypes Type { get; set; }
            public List<string> EntityGroups { get; set; }
            public List<DomainInfo> Domains { get; set; }
            public List<ServiceGroupInfo> ServiceGroups { get; set; }
        }
    }
}
