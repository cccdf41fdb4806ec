/*
 * Process-wide static state for the Blaze UI: product and app identity, a version parsed from the
 * assembly's informational version, the currently selected quantum space, and user details read
 * from one shared ConnectionInfo. BlazeHelpers.ResetNavigation clears the quantum-space fields
 * after swapping the channel out atomically and disposing it.
 */
using System.Reflection;
using Welbelio.Glow.Base.Blaze.ViewModels;
using Welbelio.SPChannel.Channels;

namespace Welbelio.Glow.Blaze;

public static class Registry
{
    public const string DefaultClientName = "default";

    public static Type LoginPage = null;
    public static Action OnDisconnected;
    public static bool HasMasterPassword = false;
    public static string MasterPassword;

    public static bool IsInAgent;
    public static bool IsNotInAgent { get => !IsInAgent; }

    public const string ProductName = "Welbelio Glow Lighthouse Web UI";
    public const int ProductID = 40;

    public static string AppName = "Welbelio Glow Blaze";
    public static string AppIcon = "/icon-512.png";

    public static string IndexPage = "/";

    /// <summary>
    /// Falls back to "0.0.0" when the assembly carries no informational version attribute.
    /// </summary>
    public static readonly string AssemblyInformationalVersion = (Attribute.GetCustomAttribute(typeof(Registry).Assembly, typeof(AssemblyInformationalVersionAttribute)) as AssemblyInformationalVersionAttribute)?.InformationalVersion ?? "0.0.0";

    public static readonly string VersionStr = AssemblyInformationalVersion.LeftOf("+");
    // Remove build metadata (everything after the first '+')

    public static readonly Version Version = new(VersionStr
        .LeftOf("-")); // Remove any pre-release identifiers (e.g., -preview.test.count18)

    /// <summary>
    /// Example: "1.4.0-preview.2+abc" gives VersionStr "1.4.0-preview.2", Version 1.4.0 and
    /// IsPreview true.
    /// </summary>
    public static readonly bool IsPreview = VersionStr?.Contains("-preview") ?? false;

    /// <summary>
    /// Name, channel, type and virtual flag are volatile so that reads on any thread see the latest
    /// write; qSpaceId, a long, is not.
    /// </summary>
    public static volatile string qSpaceName;
    public static long qSpaceId;

    public static volatile AsyncChannel qSpaceChannel;
    public static volatile Welbelio.Glow.SDK.QuantumSpaceTypes qSpaceType;
    public static volatile bool qSpaceIsVirtual;

    /// <summary>
    /// These user properties read ConnectionInfo on every access, and IsAdmin and
    /// IsLighthouseRunningInReactor fall back to false when no value is present.
    /// </summary>
    public static bool IsAdmin => ConnectionInfo?.IsAdmin ?? false;
    public static long? UserId => ConnectionInfo?.UserId;
    public static string UserName => ConnectionInfo?.Username;
    public static bool IsLighthouseRunningInReactor => ConnectionInfo?.IsLighthouseRunningInReactor == true;
    public static long ReactorDefaultQuantumSpace = 0;
    public static bool LogoutRequested = false;

    /// <summary>
    /// Created once and never reassigned, so every user property above reads this same instance.
    /// </summary>
    public static readonly ConnectionInfo ConnectionInfo = new();

    /// <summary>
    /// TaskCompletionSource for tracking the unique disconnection page instance.
    /// </summary>
    public static TaskCompletionSource PageDisconnectedShown = null;
}
