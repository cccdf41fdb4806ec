/*
 * Holds the settings that the configurator loads from and saves to a JSON file, with each
 * property's initializer as its default. Program serializes a freshly constructed instance and
 * compares it with the edited one, and writes only the top-level entries that differ. Changing a
 * default here therefore changes which values count as changed and get saved.
 */
using Welbelio.Glow.API.Internal;
using System.Collections.Generic;
using System.Diagnostics;
using System.Reflection;
using System.Text.Json.Serialization;

namespace Welbelio.Glow.Firefly;

[Obfuscation(Exclude = true)]
[Obfuscation(Exclude = true, ApplyToMembers = true)]
internal sealed class Configs
{
	public bool IsEphemeral { get; set; } = false;
	public string EntitySeed { get; set; } = null;
	public string EntityId { get; set; } = "%Hash(EntitySeed)%";
	public bool? IsP2PEnabled { get; set; } = null;
	public bool Telemetry { get; set; } = true;

	public string DataPath { get; set; } = "%Home%/.welbelio/glow/firefly";
	public string KaleidoscopeConnectionString { get; set; } = "Host=auto";
	public SecretsProviderInfo SecretsProvider { get; set; } = null;

	public string EntityAuthKey { get; set; } = null;

	public Dictionary<string, QuantumSpaceOptions> QuantumSpaces { get; set; } = null;
	public string QuantumSpace { get; set; } = null;

	public string ServiceName { get; set; } = null;
	public string ServiceGroup { get; set; } = null;
	public HashSet<string> ServiceGroups { get; set; } = null;
	public string EntityGroup { get; set; } = null;
	public HashSet<string> EntityGroups { get; set; } = null;

	/// <summary>
	/// The priority is written and read by its enum name, such as Normal, rather than its number.
	/// </summary>
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public ProcessPriorityClass ProcessPriority { get; set; } = ProcessPriorityClass.Normal;
	[JsonConverter(typeof(JsonStringEnumConverter))]
	public ProcessPriorityClass ServiceProcessPriority { get; set; } = ProcessPriorityClass.Normal;
	public string ServicePersistentDataDir { get; set; } = "%DataPath%/data/%QuantumSpaceId%/%Service%";
	public bool RedirectServiceOutput { get; set; } = false;
	public string ServiceLogFilesDir { get; set; } = "%DataPath%/logs/%QuantumSpaceId%/%Service%";
	public int LogFiles { get; set; } = 10;
}
