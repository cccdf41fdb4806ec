/*
 * Holds the shared names that the bus constants build on: the system quantum space name and id,
 * the components prefix, the base name, and the topic and lighthouse tokens. The static readonly
 * strings are lowercased once at type initialization.
 */
using System.ComponentModel;

namespace Welbelio.Glow.API.Internal.Fiber.Common;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
    public const string SystemQuantumSpaceName = "Glow.System";
    public const long SystemQuantumSpaceId = 0;
    
    public const string ComponentsQuantumSpacePrefix = "$components$";
    
    /// <summary>
    /// Every exchange name in the bus constant classes starts from this value, which is fiber.
    /// </summary>
    public static readonly string BaseName = "Fiber".ToLowerInvariant();
    public static readonly string TopicBroadcastToken = "[Broadcast]".ToLowerInvariant();
    public static readonly string TopicSharedToken = "[Shared]".ToLowerInvariant();
    public static readonly string TopicTagToken = "[Tag]".ToLowerInvariant();
    public static readonly string TopicEntityIdToken = "[EntityId]".ToLowerInvariant();
    public static readonly string TopicQuantumSpaceToken = "[QuantumSpace]".ToLowerInvariant();
    
    public static readonly string LighthousePrimary = "LH.Primary".ToLowerInvariant();
    public static readonly string LighthouseSecondary = "LH.Secondary".ToLowerInvariant();
}
