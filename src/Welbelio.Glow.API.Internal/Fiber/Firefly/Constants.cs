/*
 * Builds Firefly exchange and queue names: fixed names come from the shared base name, and
 * NameConstructor composes the per-service and per-deployment names.
 */
using System.ComponentModel;
using Welbelio.Glow.API.Internal.Fiber.Common;

namespace Welbelio.Glow.API.Internal.Fiber.Firefly;

[EditorBrowsable(EditorBrowsableState.Never)]
public static class Constants
{
    public const string EntityType = "Firefly";
    
    /// <summary>
    /// Only EntityType is lowercased here, so ExchangeName comes out as fiber.firefly.
    /// </summary>
    public static readonly string ExchangeName = $"{Common.Constants.BaseName}.{EntityType.ToLowerInvariant()}";
    public static readonly string InteropExchangeName = $"{ExchangeName}.Interop".ToLowerInvariant();
}

[EditorBrowsable(EditorBrowsableState.Never)]
public static class NameConstructor
{
    /// <summary>
    /// The service name is appended as given, without lowercasing, so service Foo gives
    /// fiber.firefly-Foo.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string ExchangeName(string ServiceName) =>
        $"{Constants.ExchangeName}-{ServiceName}";

    /// <summary>
    /// Appends a space, a hash sign and the version, so fiber.firefly-Foo with version 7 gives
    /// fiber.firefly-Foo #7.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static string QueueName(string exchangeName, ulong DeploymentVersion) =>
        $"{exchangeName} #{DeploymentVersion}";
}
