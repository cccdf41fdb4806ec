namespace Welbelio.Glow.Reactor.Agent.Services;

/// <summary>
/// Registered by Program as a singleton service; nothing in the agent calls a member of it yet,
/// so it holds none.
/// </summary>
public sealed class FireflyServiceDetector
{
}
