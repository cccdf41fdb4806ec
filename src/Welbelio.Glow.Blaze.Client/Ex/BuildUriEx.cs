using Welbelio.Glow.Base.GUI;

namespace Welbelio.Glow.Base.Blaze.Ex;

/// <summary>
/// Extension form of <see cref="BlazorHelpers.BuildUri(object[])"/>: <c>new object[] { "A", "B" }.BuildUri()</c>.
/// </summary>
public static class BuildUriEx {
    public static string BuildUri(this object[] parts) => BlazorHelpers.BuildUri(parts);
}
