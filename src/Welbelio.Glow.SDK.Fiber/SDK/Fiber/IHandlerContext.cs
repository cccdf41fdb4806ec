/*
 * Lets a running message handler report progress, state and status text.
 */
namespace Welbelio.Glow.SDK.Fiber;

public interface IHandlerContext {
    void UpdateProgress(byte progress, byte state, string status);
}
