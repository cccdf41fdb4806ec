using System.Reflection;

namespace Welbelio.Glow.Debugger.FireflySrv;

internal static class Registry
{
    /// <summary>
    /// The product name for Glow debugger Firefly service.
    /// </summary>
    public const string ProductName = "Welbelio Glow Firefly Service Debugger";
    /// <summary>
    /// The product ID for Glow debugger Firefly service.
    /// </summary>
    public const int ProductID = 100;

    /// <summary>
    /// Falls back to "0.0.0" when the entry assembly carries no informational version attribute, so
    /// the version parse below still gets a valid string.
    /// </summary>
    public static readonly string AssemblyInformationalVersion =
        (Assembly.GetEntryAssembly().GetCustomAttribute(typeof(AssemblyInformationalVersionAttribute))
            as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";

    /// <summary>
    /// Drops build metadata after "+", and the next line drops any prerelease tag after "-", so
    /// "1.2.3-beta+abc" gives VersionStr "1.2.3-beta" and Version 1.2.3.
    /// </summary>
    public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+");
    public static readonly Version Version = new(VersionStr.LeftOf("-"));

    #region Entity type and ID
    public static readonly string EntityType = "Firefly";
    /// <summary>
    /// Combines machine and user, so two users on one machine get distinct identities.
    /// </summary>
    public static readonly string EntityId = $"{EntityType}-{Environment.MachineName}-{Environment.UserName}";
    #endregion
}
