/*
 * Starting points for Polly policies that handle FiberException; the generic form is for calls
 * that return a T.
 */
using Welbelio.Glow.Fiber;
using Polly;

namespace Welbelio.Glow.SDK.Firefly;

public static class InteropResiliencePolicy {
    public static PolicyBuilder New => Policy.Handle<FiberException>();
}

public static class InteropResiliencePolicy<T> {
    public static PolicyBuilder<T> New => Policy<T>.Handle<FiberException>();
}
