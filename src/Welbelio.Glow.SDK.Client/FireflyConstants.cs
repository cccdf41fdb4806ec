/*
 * Fixed, shared HashSet of framework types, including byte arrays, used for constant-time
 * membership checks.
 */
namespace Welbelio.Glow.SDK.Client;

public static class FireflyConstants
{
    public static readonly HashSet<Type> ModelAsString = new([
        typeof(string),
        typeof(decimal),
        typeof(DateTime),
        typeof(DateTimeOffset),
        typeof(TimeSpan),
        typeof(Guid),
        typeof(Uri),
        typeof(Version),
        typeof(byte[]),
    ]);
}
