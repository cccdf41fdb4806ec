/*
 * Holds process-wide agent state: quantum space records indexed both by a numeric id and by a
 * string, the currently selected space and service, and the folder for debugger data.
 * ActiveQuantumSpace looks up qSpaceId in the id-keyed dictionary and passes null as the default.
 */
global using static Welbelio.Glow.Blaze.Registry;
global using static Welbelio.Glow.Blaze.RegistryEx;
namespace Welbelio.Glow.Reactor.Agent;

internal static class AgentRegistry
{
  public sealed class QuantumSpaceInfo
  {
    public long Id { get; set; }
    public string Name { get; set; }
    public string DomainPrefix { get; set; }
  }
  public static AgentRegistry.QuantumSpaceInfo ActiveQuantumSpace =>
    AgentRegistry.QuantumSpaces.TryGetOrDefault(qSpaceId, null);
  public static readonly DictionaryTS<long, AgentRegistry.QuantumSpaceInfo> QuantumSpaces = new DictionaryTS<long, AgentRegistry.QuantumSpaceInfo>(true);
  public static readonly DictionaryTS<string, AgentRegistry.QuantumSpaceInfo> QuantumSpaces2 = new DictionaryTS<string, AgentRegistry.QuantumSpaceInfo>(true);
  public static long? SelectedQSpaceId = new long?();
  /// <summary>
  /// Starts equal to ALLServices, but it repeats the literal rather than referencing the constant,
  /// so editing one does not change the other.
  /// </summary>
  public static string SelectedService = "[ ALL ]";
  public const string ALLServices = "[ ALL ]";
  /// <summary>
  /// Resolves to Welbelio/Glow/Reactor Debugger under the current user's ApplicationData folder.
  /// </summary>
  public static readonly string DebuggerAppDataPath = EnvironmentEx.PathCombineSafe(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Welbelio", "Glow", "Reactor Debugger");
}
