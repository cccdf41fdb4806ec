using Welbelio.Glow.Kaleidoscope.Client;

namespace Welbelio.Glow.SDK.Firefly.SrvHost.DotNet;

sealed class InlineFiberHandlerContext : Glow.SDK.Fiber.IHandlerContext
{
    readonly OnProgressReportDelegate prForwarder;

    public InlineFiberHandlerContext(OnProgressReportDelegate prForwarder)
    {
        this.prForwarder = prForwarder;
    }

    public void UpdateProgress(byte progress, byte state, string status)
    {
        prForwarder?.Invoke(progress, state, status);
    }
}
