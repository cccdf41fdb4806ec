namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet.ServicesImpl;

internal sealed partial class AppStateMachineService
{
}
