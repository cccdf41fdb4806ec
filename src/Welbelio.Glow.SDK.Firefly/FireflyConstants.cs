/*
 * Shared, mutable set of scalar and text-like types, byte arrays included, that a model type can
 * be tested against.
 */
namespace Welbelio.Glow.SDK.Firefly;

public static class FireflyConstants
{
    public static readonly HashSet<Type> ModelAsString =
    [
        typeof(string),
        typeof(decimal),
        typeof(DateTime),
        typeof(DateTimeOffset),
        typeof(TimeSpan),
        typeof(Guid),
        typeof(Uri),
        typeof(Version),
        typeof(byte[]),
    ];
}
