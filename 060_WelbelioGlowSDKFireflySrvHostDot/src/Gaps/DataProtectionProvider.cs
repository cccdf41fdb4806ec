namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

internal sealed class DataProtectionProvider
{
}
